/*
 * Holds one part record's owned flag and price and writes each change into GDEDataManager's saved
 * data. LoadFromDict takes the dictionary's values, then LoadFromSavedData reads both under the
 * record's key with those values as fallbacks.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// One car part ("car&lt;n&gt;_Paint&lt;m&gt;", "_Borad", "_Wheel"): whether it is owned and
    /// its price. Fields are saved under "&lt;key&gt;_&lt;fieldKey&gt;" like GDELevelDataData's.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        private bool _isunlcok;
        private int _money;

        public GDEItemData()
        {
            _key = string.Empty;
        }

        private static string isunlcokKey = "isunlcok";
        private static string moneyKey = "money";

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // Writes only when the value differs, so re-assigning the same flag saves nothing.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" +isunlcokKey, _isunlcok);
                }
            }
        }

        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" +moneyKey, _money);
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

            // Both out arguments overwrite their fields even when dict lacks the key.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(moneyKey, out _money);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Each read passes the field's current value as the second argument, for example
            // "<key>_money" with the dictionary's price.
            _isunlcok = GDEDataManager.GetBool(_key +"_" + isunlcokKey, _isunlcok);
            _money = GDEDataManager.GetInt(_key +"_" + moneyKey, _money);
        }
    }
}
