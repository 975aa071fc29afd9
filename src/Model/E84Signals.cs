/*
 * Holds sixteen boolean signal flags, each starting false, exposed as plain get/set properties
 * with no checks. StatusVariableUpdater creates a fresh instance only once its signal list has at
 * least sixteen entries. It then sets every flag from one list entry, in declaration order, so
 * Valid comes from entry 0 and VS1 from entry 15.
 */
namespace SecsGemSerial.Core.Model
{
    public class E84Signals
    {
        /// <summary>
        /// The updater sets a flag true only when its source entry is exactly 1, so a value such as
        /// 2 or -1 leaves it false.
        /// </summary>
        private bool valid = false;
        private bool cs0 = false;
        private bool cs1 = false;
        private bool tr_req = false;
        private bool l_req = false;
        private bool u_req = false;
        private bool ready = false;
        private bool busy = false;
        private bool compt = false;
        private bool cont = false;
        private bool ho_Avbl = false;
        private bool es = false;
        private bool va = false;
        private bool am_Avbl = false;
        private bool vs0 = false;
        private bool vs1 = false;

        public bool Valid { get => valid; set => valid = value; }
        public bool CS0 { get => cs0; set => cs0 = value; }
        public bool CS1 { get => cs1; set => cs1 = value; }
        public bool TR_REQ { get => tr_req; set => tr_req = value; }
        public bool L_REQ { get => l_req; set => l_req = value; }
        public bool U_REQ { get => u_req; set => u_req = value; }
        public bool READY { get => ready; set => ready = value; }
        public bool BUSY { get => busy; set => busy = value; }
        public bool COMPT { get => compt; set => compt = value; }
        public bool CONT { get => cont; set => cont = value; }
        public bool HO_AVBL { get => ho_Avbl; set => ho_Avbl = value; }
        public bool ES { get => es; set => es = value; }
        public bool VA { get => va; set => va = value; }
        public bool AM_AVBL { get => am_Avbl; set => am_Avbl = value; }
        public bool VS0 { get => vs0; set => vs0 = value; }
        public bool VS1 { get => vs1; set => vs1 = value; }
    }
}
