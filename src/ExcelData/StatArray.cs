/*
 * Holds one float per StatType value, in an array indexed by the enum's integer value. It can be
 * filled by copying another StatArray, zeroing, scaling, or adding stats. Stats are added either
 * by reflection over public fields named like StatType members or through typed overloads for
 * specific table rows. StatCalculator.Make reads and writes it through the StatType indexer. The
 * array length is StatType.MAX, so every other StatType value must be below MAX to work as an
 * index.
 */
using System;
using System.Reflection;
using System.Text;
using ExcelData;

namespace ExcelData
{
    public class StatArray
    {
        /// <summary>
        /// Length is fixed at StatType.MAX. The field is public, so callers can change entries
        /// directly as well as through the indexer.
        /// </summary>
        public float[] stat = new float[(int)StatType.MAX];

        public StatArray()
        { }
        /// <summary>
        /// Copies the values, so later changes to arg do not affect the new instance; arg must not
        /// be null.
        /// </summary>
        public StatArray(StatArray arg)
        { Reset(arg); }

        public void Reset(StatArray arg)
        {
            for (int i = 0; i < (int)StatType.MAX; i++)
                stat[i] = arg.stat[i];
        }
        public void Clear()
        {
            for (int i = 0; i < (int)StatType.MAX; i++)
                stat[i] = 0.0f;
        }
        /// <summary>
        /// Scales every entry, growth rates included.
        /// </summary>
        public void Multiply(float arg)
        {
            for (int i = 0; i < (int)StatType.MAX; i++)
                stat[i] *= arg;
        }

        /// <summary>
        /// ExcelData.StatType에 만들어진 변수에 맞춰서 리플렉션을 사용하여 대입합니다.
        /// </summary>
        public void Reset(object obj)
        {
            // A null object leaves the array unchanged. Entries whose StatType name has no
            // matching public instance field also keep their previous value, so call Clear first
            // to load from scratch.
            if (obj == null)
                return;
            string[] names = Enum.GetNames(typeof(StatType));
            foreach (string name in names)
            {
                if (name == StatType.MAX.ToString())
                    continue;
                // GetField finds fields only, so a stat exposed as a property is skipped.
                FieldInfo field = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field == null)
                    continue;
                StatType type = (StatType)Enum.Parse(typeof(StatType), name);
                // The cast unboxes, so a matching field must be declared float. A field of another
                // type, such as int, makes it throw InvalidCastException.
                stat[(int)type] = (float)field.GetValue(obj);
            }
        }

        /// <summary>
        /// Same matching as Reset(object), but it adds instead of overwriting. There is no null
        /// check, so a null obj throws at obj.GetType().
        /// </summary>
        public void Add(object obj)
        {
            string[] names = Enum.GetNames(typeof(StatType));
            foreach (string name in names)
            {
                if (name == StatType.MAX.ToString())
                    continue;
                FieldInfo field = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field == null)
                    continue;
                StatType type = (StatType)Enum.Parse(typeof(StatType), name);
                stat[(int)type] += (float)field.GetValue(obj);
            }
        }
        public void Add(StatArray arg)
        {
            for (int i = 0; i < (int)StatType.MAX; i++)
                stat[i] += arg.stat[i];
        }
        /// <summary>
        /// The typed overloads add the same 22 named stats without reflection, so any field type
        /// that converts implicitly to float works here. StatType entries outside these 22 are left
        /// unchanged.
        /// </summary>
        public void Add(Data_DeckUnlock data)
        {
            stat[(int)StatType.GRO_SPEED] += data.GRO_SPEED;
            stat[(int)StatType.GRO_POWER] += data.GRO_POWER;
            stat[(int)StatType.GRO_DEFENCE] += data.GRO_DEFENCE;
            stat[(int)StatType.GRO_LUCK] += data.GRO_LUCK;
            stat[(int)StatType.GRO_MAGIC] += data.GRO_MAGIC;
            stat[(int)StatType.SPEED] += data.SPEED;
            stat[(int)StatType.POWER] += data.POWER;
            stat[(int)StatType.DEFENCE] += data.DEFENCE;
            stat[(int)StatType.LUCK] += data.LUCK;
            stat[(int)StatType.MAGIC] += data.MAGIC;
            stat[(int)StatType.PSD] += data.PSD;
            stat[(int)StatType.ARM] += data.ARM;
            stat[(int)StatType.MGD] += data.MGD;
            stat[(int)StatType.MGR] += data.MGR;
            stat[(int)StatType.HP] += data.HP;
            stat[(int)StatType.CRI] += data.CRI;
            stat[(int)StatType.HPR] += data.HPR;
            stat[(int)StatType.ATTD] += data.ATTD;
            stat[(int)StatType.ACT] += data.ACT;
            stat[(int)StatType.MS] += data.MS;
            stat[(int)StatType.RGT] += data.RGT;
            stat[(int)StatType.IDR] += data.IDR;
        }
        public void Add(Data_EnchantEquipment data)
        {
            stat[(int)StatType.GRO_SPEED] += data.GRO_SPEED;
            stat[(int)StatType.GRO_POWER] += data.GRO_POWER;
            stat[(int)StatType.GRO_DEFENCE] += data.GRO_DEFENCE;
            stat[(int)StatType.GRO_LUCK] += data.GRO_LUCK;
            stat[(int)StatType.GRO_MAGIC] += data.GRO_MAGIC;
            stat[(int)StatType.SPEED] += data.SPEED;
            stat[(int)StatType.POWER] += data.POWER;
            stat[(int)StatType.DEFENCE] += data.DEFENCE;
            stat[(int)StatType.LUCK] += data.LUCK;
            stat[(int)StatType.MAGIC] += data.MAGIC;
            stat[(int)StatType.PSD] += data.PSD;
            stat[(int)StatType.ARM] += data.ARM;
            stat[(int)StatType.MGD] += data.MGD;
            stat[(int)StatType.MGR] += data.MGR;
            stat[(int)StatType.HP] += data.HP;
            stat[(int)StatType.CRI] += data.CRI;
            stat[(int)StatType.HPR] += data.HPR;
            stat[(int)StatType.ATTD] += data.ATTD;
            stat[(int)StatType.ACT] += data.ACT;
            stat[(int)StatType.MS] += data.MS;
            stat[(int)StatType.RGT] += data.RGT;
            stat[(int)StatType.IDR] += data.IDR;
        }
        public void Add(Data_ReincarnationHero data)
        {
            stat[(int)StatType.GRO_SPEED] += data.GRO_SPEED;
            stat[(int)StatType.GRO_POWER] += data.GRO_POWER;
            stat[(int)StatType.GRO_DEFENCE] += data.GRO_DEFENCE;
            stat[(int)StatType.GRO_LUCK] += data.GRO_LUCK;
            stat[(int)StatType.GRO_MAGIC] += data.GRO_MAGIC;
            stat[(int)StatType.SPEED] += data.SPEED;
            stat[(int)StatType.POWER] += data.POWER;
            stat[(int)StatType.DEFENCE] += data.DEFENCE;
            stat[(int)StatType.LUCK] += data.LUCK;
            stat[(int)StatType.MAGIC] += data.MAGIC;
            stat[(int)StatType.PSD] += data.PSD;
            stat[(int)StatType.ARM] += data.ARM;
            stat[(int)StatType.MGD] += data.MGD;
            stat[(int)StatType.MGR] += data.MGR;
            stat[(int)StatType.HP] += data.HP;
            stat[(int)StatType.CRI] += data.CRI;
            stat[(int)StatType.HPR] += data.HPR;
            stat[(int)StatType.ATTD] += data.ATTD;
            stat[(int)StatType.ACT] += data.ACT;
            stat[(int)StatType.MS] += data.MS;
            stat[(int)StatType.RGT] += data.RGT;
            stat[(int)StatType.IDR] += data.IDR;
        }
        /// <summary>
        /// Accepts buff rows from LvStatCalculator.Data_LvStatBuff, interpolated ones included.
        /// Shield and ShieldPercentage are not added.
        /// </summary>
        public void Add(Data_LvStatBuff data)
        {
            stat[(int)StatType.GRO_SPEED] += data.GRO_SPEED;
            stat[(int)StatType.GRO_POWER] += data.GRO_POWER;
            stat[(int)StatType.GRO_DEFENCE] += data.GRO_DEFENCE;
            stat[(int)StatType.GRO_LUCK] += data.GRO_LUCK;
            stat[(int)StatType.GRO_MAGIC] += data.GRO_MAGIC;
            stat[(int)StatType.SPEED] += data.SPEED;
            stat[(int)StatType.POWER] += data.POWER;
            stat[(int)StatType.DEFENCE] += data.DEFENCE;
            stat[(int)StatType.LUCK] += data.LUCK;
            stat[(int)StatType.MAGIC] += data.MAGIC;
            stat[(int)StatType.PSD] += data.PSD;
            stat[(int)StatType.ARM] += data.ARM;
            stat[(int)StatType.MGD] += data.MGD;
            stat[(int)StatType.MGR] += data.MGR;
            stat[(int)StatType.HP] += data.HP;
            stat[(int)StatType.CRI] += data.CRI;
            stat[(int)StatType.HPR] += data.HPR;
            stat[(int)StatType.ATTD] += data.ATTD;
            stat[(int)StatType.ACT] += data.ACT;
            stat[(int)StatType.MS] += data.MS;
            stat[(int)StatType.RGT] += data.RGT;
            stat[(int)StatType.IDR] += data.IDR;
        }
        public void Add(Data_LvStatUnit data)
        {
            stat[(int)StatType.GRO_SPEED] += data.GRO_SPEED;
            stat[(int)StatType.GRO_POWER] += data.GRO_POWER;
            stat[(int)StatType.GRO_DEFENCE] += data.GRO_DEFENCE;
            stat[(int)StatType.GRO_LUCK] += data.GRO_LUCK;
            stat[(int)StatType.GRO_MAGIC] += data.GRO_MAGIC;
            stat[(int)StatType.SPEED] += data.SPEED;
            stat[(int)StatType.POWER] += data.POWER;
            stat[(int)StatType.DEFENCE] += data.DEFENCE;
            stat[(int)StatType.LUCK] += data.LUCK;
            stat[(int)StatType.MAGIC] += data.MAGIC;
            stat[(int)StatType.PSD] += data.PSD;
            stat[(int)StatType.ARM] += data.ARM;
            stat[(int)StatType.MGD] += data.MGD;
            stat[(int)StatType.MGR] += data.MGR;
            stat[(int)StatType.HP] += data.HP;
            stat[(int)StatType.CRI] += data.CRI;
            stat[(int)StatType.HPR] += data.HPR;
            stat[(int)StatType.ATTD] += data.ATTD;
            stat[(int)StatType.ACT] += data.ACT;
            stat[(int)StatType.MS] += data.MS;
            stat[(int)StatType.RGT] += data.RGT;
            stat[(int)StatType.IDR] += data.IDR;
        }

        /// <summary>
        /// Indexing by MAX, or by any value outside 0 to MAX-1, throws IndexOutOfRangeException.
        /// </summary>
        public float this[StatType type]
        {
            get { return stat[(int)type]; }
            set { stat[(int)type] = value; }
        }

        /// <summary>
        /// Writes each StatType except MAX as [NAME-value] in the order Enum.GetNames returns, with
        /// a trailing ", " after the last entry.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            string[] names = Enum.GetNames(typeof(StatType));
            foreach (string name in names)
            {
                if (name == StatType.MAX.ToString())
                    continue;
                StatType type = (StatType)Enum.Parse(typeof(StatType), name);
                builder.Append(string.Format("[{0}-{1}], ", name, stat[(int)type]));
            }
            return builder.ToString();
        }
        
        // we need to know object that is a type after the '+' operator
        // v3 = v1 + v2
        public static StatArray operator +(StatArray v1, StatArray v2)
        {
            // Returns a new instance and leaves both operands unchanged; a null operand throws.
            StatArray result = new StatArray();
            for (int i = 0; i < (int)StatType.MAX; i++)
                result.stat[i] = v1.stat[i] + v2.stat[i];
            return result; // expected type is here
        }// +
    }// class
}// namespace
