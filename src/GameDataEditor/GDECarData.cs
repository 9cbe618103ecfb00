/*
 * Holds one car record and writes each change into GDEDataManager's saved data. LoadFromDict first
 * takes starting values and the part lists from a record dictionary. It then calls
 * LoadFromSavedData, which reads every scalar field under the record's key, passing in the value
 * just taken as that read's fallback. Each property setter writes its one field back under the
 * same key LoadFromSavedData reads it from.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// One car ("car1" to "car6"): base values, the per-level additions, the upgrade level, whether
    /// it is owned, its price and upgrade price. Fields are saved under "&lt;key&gt;_&lt;fieldKey&gt;"
    /// like GDELevelDataData's.
    /// </summary>
    public class GDECarData : IGDEData
    {
        /// <summary>
        /// Backing values. The loads assign these directly, so loading never goes through the
        /// setters and never saves.
        /// </summary>
        private float _speed;
        private float _speedAdd;
        private float _handl;
        private float _handlAdd;
        private int _hp;
        private float _gas;
        private int _nowLevel;
        private bool _isunlcok;
        private int _money;
        private int _upDateMoney;
        /// <summary>
        /// The car's parts, read from the data keys listed in the record. Each part saves its own
        /// fields under its own key; the lists themselves are not saved.
        /// </summary>
        public List<GDEItemData> paint_list;
        /// <summary>
        /// Filled like paint_list. When LoadFromDict gets a null dictionary, both lists keep what
        /// they held, which is null on a new record.
        /// </summary>
        public List<GDEItemData> wheel_list;

        /// <summary>
        /// The setters build their save keys from _key, which only gets a record name from
        /// LoadFromDict or LoadFromSavedData.
        /// </summary>
        public GDECarData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// These names serve both as dictionary keys in LoadFromDict and as the suffix of each save
        /// key.
        /// </summary>
        private static string speedKey = "speed";
        private static string speedAddKey = "speedAdd";
        private static string handlKey = "handl";
        private static string handlAddKey = "handlAdd";
        private static string hpKey = "hp";
        private static string gasKey = "gas";
        private static string nowLevelKey = "nowLevel";
        private static string isunlcokKey = "isunlcok";
        private static string moneyKey = "money";
        private static string upDateMoneyKey = "upDateMoney";
        private static string paint_listKey = "paint_list";
        private static string wheel_listKey = "wheel_list";

        public float speed
        {
            get
            {
                return _speed;
            }
            set
            {
                // Saves only on a change, so assigning the value already held makes no
                // GDEDataManager call. For a record keyed "car1" this writes "car1_speed".
                if (_speed != value)
                {
                    _speed = value;
                    GDEDataManager.SetFloat(_key + "_" +speedKey, _speed);
                }
            }
        }

        public float speedAdd
        {
            get
            {
                return _speedAdd;
            }
            set
            {
                if (_speedAdd != value)
                {
                    _speedAdd = value;
                    GDEDataManager.SetFloat(_key + "_" +speedAddKey, _speedAdd);
                }
            }
        }

        public float handl
        {
            get
            {
                return _handl;
            }
            set
            {
                if (_handl != value)
                {
                    _handl = value;
                    GDEDataManager.SetFloat(_key + "_" +handlKey, _handl);
                }
            }
        }

        public float handlAdd
        {
            get
            {
                return _handlAdd;
            }
            set
            {
                if (_handlAdd != value)
                {
                    _handlAdd = value;
                    GDEDataManager.SetFloat(_key + "_" +handlAddKey, _handlAdd);
                }
            }
        }

        /// <summary>
        /// hp, nowLevel, money and upDateMoney are saved with SetInt, the float fields with
        /// SetFloat and isunlcok with SetBool. LoadFromSavedData reads each one back with the
        /// matching getter.
        /// </summary>
        public int hp
        {
            get
            {
                return _hp;
            }
            set
            {
                if (_hp != value)
                {
                    _hp = value;
                    GDEDataManager.SetInt(_key + "_" +hpKey, _hp);
                }
            }
        }

        public float gas
        {
            get
            {
                return _gas;
            }
            set
            {
                if (_gas != value)
                {
                    _gas = value;
                    GDEDataManager.SetFloat(_key + "_" +gasKey, _gas);
                }
            }
        }

        public int nowLevel
        {
            get
            {
                return _nowLevel;
            }
            set
            {
                if (_nowLevel != value)
                {
                    _nowLevel = value;
                    GDEDataManager.SetInt(_key + "_" +nowLevelKey, _nowLevel);
                }
            }
        }

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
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

        public int upDateMoney
        {
            get
            {
                return _upDateMoney;
            }
            set
            {
                if (_upDateMoney != value)
                {
                    _upDateMoney = value;
                    GDEDataManager.SetInt(_key + "_" +upDateMoneyKey, _upDateMoney);
                }
            }
        }

        /// <summary>
        /// With a null dictionary this does only what LoadFromSavedData does.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Each out argument replaces its field whatever it held, because a method cannot read
            // an out parameter before assigning it. A key missing from dict therefore cannot
            // preserve an earlier value.
            dict.TryGetFloat(speedKey, out _speed);
            dict.TryGetFloat(speedAddKey, out _speedAdd);
            dict.TryGetFloat(handlKey, out _handl);
            dict.TryGetFloat(handlAddKey, out _handlAdd);
            dict.TryGetInt(hpKey, out _hp);
            dict.TryGetFloat(gasKey, out _gas);
            dict.TryGetInt(nowLevelKey, out _nowLevel);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
            // The part lists come only from the dictionary. LoadFromSavedData leaves them
            // untouched.
            dict.TryGetCustomList(paint_listKey, out paint_list);
            dict.TryGetCustomList(wheel_listKey, out wheel_list);
            // Runs last, so each saved value is read with the dictionary's value passed as its
            // fallback.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Reads each scalar field from "&lt;dataKey&gt;_&lt;fieldKey&gt;", passing the value the
        /// field already holds as the second argument.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _speed = GDEDataManager.GetFloat(_key +"_" + speedKey, _speed);
            _speedAdd = GDEDataManager.GetFloat(_key +"_" + speedAddKey, _speedAdd);
            _handl = GDEDataManager.GetFloat(_key +"_" + handlKey, _handl);
            _handlAdd = GDEDataManager.GetFloat(_key +"_" + handlAddKey, _handlAdd);
            _hp = GDEDataManager.GetInt(_key +"_" + hpKey, _hp);
            _gas = GDEDataManager.GetFloat(_key +"_" + gasKey, _gas);
            _nowLevel = GDEDataManager.GetInt(_key +"_" + nowLevelKey, _nowLevel);
            _isunlcok = GDEDataManager.GetBool(_key +"_" + isunlcokKey, _isunlcok);
            _money = GDEDataManager.GetInt(_key +"_" + moneyKey, _money);
            _upDateMoney = GDEDataManager.GetInt(_key +"_" + upDateMoneyKey, _upDateMoney);
        }
    }
}
