/*
 * Holds one level record with fields such as isunlcok, unlockMoney, hp, nowStars, money, Time,
 * g1st to g3st, best, showName, belongscene and a Vector3 list, positions, and keeps them in step
 * with GDEDataManager's store. A load method must run first, because it sets the inherited _key
 * from which every store name is built as key, underscore and field name, for example "level3_hp".
 * LoadFromDict reads the given dictionary and then passes those values as fallbacks to
 * LoadFromSavedData. Each scalar setter writes through to the store only on change. The Reset
 * methods restore store defaults and reread the affected fields from the record's dictionary.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// IGDEData is a base class: _key is used here without being declared in this class, and
    /// LoadFromDict and LoadFromSavedData are overrides of its members.
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// These backing fields are changed only by the setters, the load methods and the Reset
        /// methods. Reading a property returns the field and never calls the store.
        /// </summary>
        private bool _isunlcok;
        private int _unlockMoney;
        private int _hp;
        private int _nowStars;
        private int _exmoney;
        private int _money;
        private float _Time;
        private float _g3st;
        private float _g2st;
        private float _g1st;
        private float _best;
        private string _showName;
        private string _belongscene;
        /// <summary>
        /// positions has no setter logic. Adding, removing or replacing elements is not written to
        /// the store until Set_positions is called.
        /// </summary>
        public System.Collections.Generic.List< UnityEngine.Vector3 > positions;
        
        /// <summary>
        /// This constructor leaves _key as string.Empty until a load method assigns a real key.
        /// Setters used before then build their store names from that empty key.
        /// </summary>
        public GDELevelDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// This constructor sets the key but loads nothing, so every field keeps its C# default
        /// (false, 0, 0f or null) until a load method runs.
        /// </summary>
        public GDELevelDataData(string key)
        {
            _key = key;
        }

        /// <summary>
        /// These are the suffixes appended to _key after an underscore, and they double as the
        /// dictionary keys read in LoadFromDict. Changing one means values already stored under the
        /// old composed name are no longer read by this class.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string unlockMoneyKey = "unlockMoney";
        private static string hpKey = "hp";
        private static string nowStarsKey = "nowStars";
        private static string exmoneyKey = "exmoney";
        private static string moneyKey = "money";
        private static string TimeKey = "Time";
        private static string g3stKey = "g3st";
        private static string g2stKey = "g2st";
        private static string g1stKey = "g1st";
        private static string bestKey = "best";
        private static string showNameKey = "showName";
        private static string belongsceneKey = "belongscene";
        private static string positionsKey = "positions";

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // The setter calls the store only when the value actually changes, so assigning
                // the current value again causes no write. Every scalar setter below uses the same
                // guard.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" +isunlcokKey, _isunlcok);
                }
            }
        }

        public int unlockMoney
        {
            get
            {
                return _unlockMoney;
            }
            set
            {
                if (_unlockMoney != value)
                {
                    _unlockMoney = value;
                    GDEDataManager.SetInt(_key + "_" +unlockMoneyKey, _unlockMoney);
                }
            }
        }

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

        public int nowStars
        {
            get
            {
                return _nowStars;
            }
            set
            {
                if (_nowStars != value)
                {
                    _nowStars = value;
                    GDEDataManager.SetInt(_key + "_" +nowStarsKey, _nowStars);
                }
            }
        }

        public int exmoney
        {
            get
            {
                return _exmoney;
            }
            set
            {
                if (_exmoney != value)
                {
                    _exmoney = value;
                    GDEDataManager.SetInt(_key + "_" +exmoneyKey, _exmoney);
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

        public float Time
        {
            get
            {
                return _Time;
            }
            set
            {
                // For floats the != guard is an exact comparison, so any difference, however
                // small, triggers a write. Assigning NaN writes every time, because NaN never
                // equals itself.
                if (_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetFloat(_key + "_" +TimeKey, _Time);
                }
            }
        }

        public float g3st
        {
            get
            {
                return _g3st;
            }
            set
            {
                if (_g3st != value)
                {
                    _g3st = value;
                    GDEDataManager.SetFloat(_key + "_" +g3stKey, _g3st);
                }
            }
        }

        public float g2st
        {
            get
            {
                return _g2st;
            }
            set
            {
                if (_g2st != value)
                {
                    _g2st = value;
                    GDEDataManager.SetFloat(_key + "_" +g2stKey, _g2st);
                }
            }
        }

        public float g1st
        {
            get
            {
                return _g1st;
            }
            set
            {
                if (_g1st != value)
                {
                    _g1st = value;
                    GDEDataManager.SetFloat(_key + "_" +g1stKey, _g1st);
                }
            }
        }

        public float best
        {
            get
            {
                return _best;
            }
            set
            {
                if (_best != value)
                {
                    _best = value;
                    GDEDataManager.SetFloat(_key + "_" +bestKey, _best);
                }
            }
        }

        public string showName
        {
            get
            {
                return _showName;
            }
            set
            {
                // C# compares strings by value here, so assigning an equal string from elsewhere
                // causes no write. Changing to or from null does cause a write.
                if (_showName != value)
                {
                    _showName = value;
                    GDEDataManager.SetString(_key + "_" +showNameKey, _showName);
                }
            }
        }

        public string belongscene
        {
            get
            {
                return _belongscene;
            }
            set
            {
                if (_belongscene != value)
                {
                    _belongscene = value;
                    GDEDataManager.SetString(_key + "_" +belongsceneKey, _belongscene);
                }
            }
        }

        /// <summary>
        /// Writes the whole current positions list under key_positions. Call it after changing the
        /// list, since no setter does so.
        /// </summary>
        public void Set_positions()
        {
            GDEDataManager.SetVector3List(_key + "_" +positionsKey, positions);
        }
        
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is assigned first because LoadFromSavedData and all later setters and Reset
            // calls build their store names from it.
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Values go straight into the backing fields rather than through the properties.
            // Loading from the dictionary therefore triggers none of the setters' write-backs.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
            dict.TryGetInt(hpKey, out _hp);
            dict.TryGetInt(nowStarsKey, out _nowStars);
            dict.TryGetInt(exmoneyKey, out _exmoney);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetFloat(TimeKey, out _Time);
            dict.TryGetFloat(g3stKey, out _g3st);
            dict.TryGetFloat(g2stKey, out _g2st);
            dict.TryGetFloat(g1stKey, out _g1st);
            dict.TryGetFloat(bestKey, out _best);
            dict.TryGetString(showNameKey, out _showName);
            dict.TryGetString(belongsceneKey, out _belongscene);
            dict.TryGetVector3List(positionsKey, out positions);
            // This call comes last so that the store is consulted after the dictionary. For
            // example, an hp of 3 read from the dictionary reaches LoadFromSavedData only as the
            // fallback argument passed to GetInt alongside "level1_hp".
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // Because this also sets the key, it can be called on its own to rebind the object to
            // another record. Each line passes the field's present value as the second argument,
            // which is the dictionary value, an earlier value, or a C# default, depending on what
            // ran before.
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key +"_" + isunlcokKey, _isunlcok);
            _unlockMoney = GDEDataManager.GetInt(_key +"_" + unlockMoneyKey, _unlockMoney);
            _hp = GDEDataManager.GetInt(_key +"_" + hpKey, _hp);
            _nowStars = GDEDataManager.GetInt(_key +"_" + nowStarsKey, _nowStars);
            _exmoney = GDEDataManager.GetInt(_key +"_" + exmoneyKey, _exmoney);
            _money = GDEDataManager.GetInt(_key +"_" + moneyKey, _money);
            _Time = GDEDataManager.GetFloat(_key +"_" + TimeKey, _Time);
            _g3st = GDEDataManager.GetFloat(_key +"_" + g3stKey, _g3st);
            _g2st = GDEDataManager.GetFloat(_key +"_" + g2stKey, _g2st);
            _g1st = GDEDataManager.GetFloat(_key +"_" + g1stKey, _g1st);
            _best = GDEDataManager.GetFloat(_key +"_" + bestKey, _best);
            _showName = GDEDataManager.GetString(_key +"_" + showNameKey, _showName);
            _belongscene = GDEDataManager.GetString(_key +"_" + belongsceneKey, _belongscene);
            positions = GDEDataManager.GetVector3List(_key +"_" + positionsKey, positions);
        }

        public void Reset_isunlcok()
        {
            // Every Reset method follows the same order: restore this one field's default in the
            // store, fetch the record's dictionary, then reread just that field from it. The other
            // fields are left untouched.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        public void Reset_unlockMoney()
        {
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
        }

        public void Reset_hp()
        {
            GDEDataManager.ResetToDefault(_key, hpKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(hpKey, out _hp);
        }

        public void Reset_nowStars()
        {
            GDEDataManager.ResetToDefault(_key, nowStarsKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(nowStarsKey, out _nowStars);
        }

        public void Reset_exmoney()
        {
            GDEDataManager.ResetToDefault(_key, exmoneyKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(exmoneyKey, out _exmoney);
        }

        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(moneyKey, out _money);
        }

        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(TimeKey, out _Time);
        }

        public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault(_key, g3stKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(g3stKey, out _g3st);
        }

        public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault(_key, g2stKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(g2stKey, out _g2st);
        }

        public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault(_key, g1stKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(g1stKey, out _g1st);
        }

        public void Reset_best()
        {
            GDEDataManager.ResetToDefault(_key, bestKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(bestKey, out _best);
        }

        public void Reset_showName()
        {
            GDEDataManager.ResetToDefault(_key, showNameKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(showNameKey, out _showName);
        }

        public void Reset_belongscene()
        {
            GDEDataManager.ResetToDefault(_key, belongsceneKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(belongsceneKey, out _belongscene);
        }

        public void Reset_positions()
        {
            GDEDataManager.ResetToDefault(_key, positionsKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetVector3List(positionsKey, out positions);
        }

        /// <summary>
        /// Restores the store defaults for all fourteen keys, then reloads every field through
        /// LoadFromDict. If Get yields a null dictionary, LoadFromDict reads from saved data only.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, showNameKey);
            GDEDataManager.ResetToDefault(_key, belongsceneKey);
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);
            GDEDataManager.ResetToDefault(_key, TimeKey);
            GDEDataManager.ResetToDefault(_key, g3stKey);
            GDEDataManager.ResetToDefault(_key, g2stKey);
            GDEDataManager.ResetToDefault(_key, g1stKey);
            GDEDataManager.ResetToDefault(_key, hpKey);
            GDEDataManager.ResetToDefault(_key, nowStarsKey);
            GDEDataManager.ResetToDefault(_key, exmoneyKey);
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, bestKey);
            GDEDataManager.ResetToDefault(_key, positionsKey);

            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            LoadFromDict(_key, _dict);
        }
    }
}
