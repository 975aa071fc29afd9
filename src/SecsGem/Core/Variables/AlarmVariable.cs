namespace SecsGem.Core.Variables
{
    public class AlarmVariable
    {
        public int Id { get; set; }
        public string LogicalName { get; set; }
        /// <summary>
        /// The alarm text that S5F1 carries.
        /// </summary>
        public string Description { get; set; }
        public bool Enabled { get; set; }
    }
}
