using System.Windows.Forms;

namespace MCXShape
{
    /// <summary>
    /// Access levels of a parameter. From ConversionTypeEnum.RC102 on, Parameter.Level packs a read
    /// level R (0..4) and a write level W (0..3, 4 = read only) as R * 5 + W, shown as "R-W" or
    /// "R-R/O"; older families keep one level 0..3 with the R/W mode apart. Level is the index of
    /// its text in the grid's combo items.
    /// </summary>
    public static class LevelEnum
    {
        const int WriteLevels = 5;
        const byte ReadOnlyLevel = 4;
        static readonly string[] RWModeItems = { "R/W", "R", "R/W OFF" };

        static bool IsPacked(ConversionTypeEnum appType)
        {
            return appType >= ConversionTypeEnum.RC102;
        }

        static string GetItemText(int code)
        {
            int W = code % WriteLevels;
            return (code / WriteLevels).ToString() + "-" + (W == ReadOnlyLevel ? "R/O" : W.ToString());
        }

        public static void GetReadAndWriteLevelFromCode(byte code, out int R, out int W)
        {
            R = code / WriteLevels;
            W = code % WriteLevels;
        }

        public static void GetReadAndWriteLevelFromCode(ConversionTypeEnum appType, byte code, out int R, out int W)
        {
            if (IsPacked(appType))
            {
                GetReadAndWriteLevelFromCode(code, out R, out W);
            }
            else
            {
                R = code;
                W = code;
            }
        }

        public static byte GetLevelCodeFromReadAndWrite(byte R, byte W)
        {
            return (byte)(R * WriteLevels + W);
        }

        /// <summary>
        /// An old level with RW 0 is written at the same level; any other RW gives a read-only level.
        /// </summary>
        public static byte ConvertOldLevelToNew(byte level, byte RW)
        {
            return GetLevelCodeFromReadAndWrite(level, RW == 0 ? level : ReadOnlyLevel);
        }

        /// <summary>
        /// The old level is the read level.
        /// </summary>
        public static byte ConvertNewLevelToOld(byte level)
        {
            return (byte)(level / WriteLevels);
        }

        /// <summary>
        /// Index of a level text of the combo, old ("2") or packed ("1-R/O").
        /// </summary>
        public static byte GetItemIndex(string comboText)
        {
            if (comboText == null) return 0;
            for (int i = 0; i < WriteLevels * WriteLevels; i++)
            {
                if (GetItemText(i) == comboText) return (byte)i;
            }
            byte level;
            return byte.TryParse(comboText, out level) ? level : (byte)0;
        }

        /// <summary>
        /// 0 when the level lets the parameter be written, 1 when it is read only.
        /// </summary>
        public static byte GetItemRW(byte level)
        {
            return (byte)(level % WriteLevels == ReadOnlyLevel ? 1 : 0);
        }

        public static byte GetItemRW(string comboText)
        {
            return GetItemRW(GetItemIndex(comboText));
        }

        public static void SetComboBoxColumn(DataGridViewComboBoxColumn column, byte appType)
        {
            column.Items.Clear();
            if (IsPacked((ConversionTypeEnum)appType))
            {
                for (int i = 0; i < WriteLevels * WriteLevels; i++) column.Items.Add(GetItemText(i));
            }
            else
            {
                for (int i = 0; i < 4; i++) column.Items.Add(i.ToString());
            }
        }

        public static void SetComboBoxRWModeColumn(DataGridViewComboBoxColumn column, byte appType)
        {
            column.Items.Clear();
            column.Items.AddRange(RWModeItems);
        }
    }
}
