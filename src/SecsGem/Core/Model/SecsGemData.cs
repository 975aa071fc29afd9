/*
 * Data registered for one module: its system info plus lists of status variables, alarms and
 * equipment constants, which start empty and which SecsGemDataUtil fills and searches.
 */
using System.Collections.Generic;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Model
{
    public class SecsGemData
    {
        public EquipmentVariables EquipmentVariables { get; set; }
    }

    public class EquipmentVariables
    {
        public SecsGemSystemInfo SystemInfo { get; set; }
        public List<StatusVariable> StatusVariables { get; } = new List<StatusVariable>();
        public List<AlarmVariable> AlarmVariables { get; } = new List<AlarmVariable>();
        public List<EquipmentConstant> EquipmentConstants { get; } = new List<EquipmentConstant>();
    }

    public class SecsGemSystemInfo
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }
}
