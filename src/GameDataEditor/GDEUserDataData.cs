/*
 * Holds the player's coins and level and writes each change into GDEDataManager's saved data.
 * LoadFromDict takes the dictionary's values, then LoadFromSavedData reads each field under the
 * record's key with those values as fallbacks.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// The player record ("UserData"): coins and the current level, each saved under
    /// "UserData_&lt;fieldKey&gt;" like GDELevelDataData's fields.
    /// </summary>
    public class GDEUserDataData : IGDEData
    {
        private int _money;
        private int _nowlevel;

        public GDEUserDataData()
        {
            _key = string.Empty;
        }

        private static string moneyKey = "money";
        private static string nowlevelKey = "nowlevel";

        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                // Saves only on a change. With key "UserData", a new money value is written to
                // "UserData_money".
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" +moneyKey, _money);
                }
            }
        }

        public int nowlevel
        {
            get
            {
                return _nowlevel;
            }
            set
            {
                if (_nowlevel != value)
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt(_key + "_" +nowlevelKey, _nowlevel);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // The out arguments overwrite both fields whether or not dict has the keys.
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(nowlevelKey, out _nowlevel);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Reads run after the dictionary's values are in place, so those values are the
            // fallbacks passed in.
            _money = GDEDataManager.GetInt(_key +"_" + moneyKey, _money);
            _nowlevel = GDEDataManager.GetInt(_key +"_" + nowlevelKey, _nowlevel);
        }
    }
}
