/*
 * Wraps a DescriptionStructure as a menu item whose text is held in the record's Name field.
 */
using TPAC8 = MCXShape;

namespace MCXShape
{
    public class TUIMenuItemString : TUIMenuItem
    {
        internal TPAC8.DescriptionStructure s;

        internal TUIMenuItemString(TPAC8.DescriptionStructure x)
        {
            s = x;
        }

        public override string Description
        {
            get
            {
                return s.Name;
            }
            set
            {
                s.Name = value;
            }
        }

        public override string VariableName
        {
            get
            {
                return s.VariableName;
            }
            set
            {
                s.VariableName = value;
            }
        }

        /// <summary>
        /// The default value is the same text as Description, so writing either one changes s.Name.
        /// </summary>
        public override string DefaultStr
        {
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        /// <summary>
        /// ID reads and writes the record's CodeID.
        /// </summary>
        public int ID
        {
            get
            {
                return s.CodeID;
            }
            set
            {
                s.CodeID = value;
            }
        }


    }

}
