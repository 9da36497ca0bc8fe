/*
 * Presents a DefineElement as a menu item, passing name, description, enabled flag, dependency and
 * value straight through to the wrapped DD record with no conversion.
 */
using TPAC8 = MCXShape;

namespace MCXShape
{
    public class TUIMenuItemFunctionality : TUIMenuItem
    {
        /// <summary>
        /// Wrapped record, set by the constructor; every property dereferences it, so it must not
        /// be null.
        /// </summary>
        internal TPAC8.DefineElement DD;

        public TUIMenuItemFunctionality(TPAC8.DefineElement x)
        {
            DD = x;
        }

        public override string Description { 
            get
            {
                return this.DD.Description;
            }
            set
            {
                this.DD.Description = value;
            }
        }

        public override string VariableName
        {
            get
            {
                return this.DD.Name;
            }
            set
            {
                this.DD.Name = value;
            }
        }

        public override bool IsEnabled
        {
            get
            {
                return DD.Enabled;
            }
            set
            {
                DD.Enabled = value;
            }
        }

        /// <summary>
        /// The element's value is kept as text and is exposed unchanged, only through DefaultStr.
        /// </summary>
        public override string DefaultStr
        {
            get
            {

                return DD.Value;
            }
            set
            {
                DD.Value = value;
            }
        }

        public override string Dependency
        {
            get
            {
                return DD.Dependence;
            }
            set
            {
                DD.Dependence = value;
            }
        }
    }
}
