/*
 * Keeps each module's SecsGemData in a concurrent dictionary keyed by module name. Init must come
 * first for a module, because every other method reads that entry through the indexer and throws
 * KeyNotFoundException when it is missing. The Init methods for variables, alarms and constants
 * add an entry only when its id is new, and the getters search the same lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SecsGem.Core.Model;
using SecsGem.Core.Variables;

namespace SecsGem.Core
{
    /// <summary>
    /// The variables, alarms and constants of each module, registered by Init.
    /// </summary>
    public static class SecsGemDataUtil
    {
        private static readonly ConcurrentDictionary<string, SecsGemData> _data = new ConcurrentDictionary<string, SecsGemData>();

        public static void Init(string moduleName, SecsGemData data)
        {
            // A second Init for a module replaces its data, and GlobalData takes the variables of
            // whichever module was registered last.
            _data[moduleName] = data;
            GlobalData.EquipmentVariables = data.EquipmentVariables;
        }

        public static void InitStatusVariable(string moduleName, StatusVariable variable)
        {
            // A duplicate id is ignored: registering status variable 3 twice keeps the first one.
            Put(Variables(moduleName).StatusVariables, variable, item => item.Id == variable.Id);
        }

        public static void InitAlarm(string moduleName, AlarmVariable alarm)
        {
            Put(Variables(moduleName).AlarmVariables, alarm, item => item.Id == alarm.Id);
        }

        public static void InitEquipmentConstant(string moduleName, EquipmentConstant constant)
        {
            Put(Variables(moduleName).EquipmentConstants, constant, item => item.Id == constant.Id);
        }

        public static List<int> GetAllStatusVariableIds(string moduleName)
        {
            return Variables(moduleName).StatusVariables.Select(item => item.Id).ToList();
        }

        public static EquipmentConstant GetEquipmentConstantById(string moduleName, int id)
        {
            // Find returns null when no constant has the id.
            return Variables(moduleName).EquipmentConstants.Find(item => item.Id == id);
        }

        public static AlarmVariable GetAlarmVariableByName(string moduleName, string name)
        {
            // Alarms are looked up by LogicalName, not by id, and the first match wins.
            return Variables(moduleName).AlarmVariables.Find(item => item.LogicalName == name);
        }

        private static EquipmentVariables Variables(string moduleName)
        {
            return _data[moduleName].EquipmentVariables;
        }

        /// <summary>
        /// Adds the item unless one with the same id is registered.
        /// </summary>
        private static void Put<T>(List<T> items, T item, Predicate<T> sameId)
        {
            // The check and the add are two steps on a plain List.
            if (!items.Exists(sameId))
            {
                items.Add(item);
            }
        }
    }

    public static class GlobalData
    {
        /// <summary>
        /// The variables of the module registered last; Logger names its file after them.
        /// </summary>
        public static EquipmentVariables EquipmentVariables { get; set; }
    }
}
