/*
 * Presents a measurement unit as a menu item and converts values between units through a linear
 * factor and offset held on the wrapped record.
 */
using TPAC8 = MCXShape;

namespace MCXShape
{
    public class TUIMenuItemUnit : TUIMenuItem
    {
        internal TPAC8.MeasurementUnit Unit;

        public TUIMenuItemUnit(TPAC8.MeasurementUnit x)
        {
            Unit = x;
        }

        /// <summary>
        /// Description and EngUnit both map to the record's Descr, so setting one changes the
        /// other.
        /// </summary>
        public override string Description
        {
            get
            {
                return Unit.Descr;
            }
            set
            {
                Unit.Descr = value;
            }
        }
        public override string EngUnit
        {
            get
            {
                return Unit.Descr;
            }
            set
            {
                Unit.Descr = value;
            }
        }
        // NORMALIZED VAR INFO
        public override string NormalizedVarPath
        {
            get
            {
                return Unit.NormalizedVarPath;
            }
            set
            {
                Unit.NormalizedVarPath = value;
            }
        }
        public override int NormalizedVarID
        {
            get
            {
                return Unit.NormalizedVarID;
            }
            set
            {
                Unit.NormalizedVarID = value;
            }
        }
        public override string VariableName
        {
            get
            {
                return Unit.Name;
            }
            set
            {
                Unit.Name = value;
            }
        }
        public override string VarType
        {
            get
            {
                return Unit.DefaultVarType;
            }
            set
            {
                Unit.DefaultVarType = value;
            }
        }
        public override int Decimals
        {
            get
            {
                return Unit.DefaultDecimals;
            }
            set
            {
                Unit.DefaultDecimals = value;
            }
        }
        public double Factor
        {
            get
            {
                return Unit.Factor;
            }
            set
            {
                Unit.Factor = value;
            }
        }
        public double Offset
        {
            get
            {
                return Unit.Offset;
            }
            set
            {
                Unit.Offset = value;
            }
        }

        /// <summary>
        /// Converts nVal to the base scale by removing this unit's offset and dividing by its
        /// factor, then, given a target, applies the target's factor and offset. For example, with
        /// Factor 1.8, Offset 32 and nVal 212, the base value is 100, and a target with Factor 1
        /// and Offset 0 returns 100. With no target, the base value is returned. A Factor of 0
        /// gives infinity or NaN rather than an exception.
        /// </summary>
        public double ConvertValue(double nVal, TUIMenuItemUnit TargetUnit = null)
        {
            double temp = ((nVal - Offset) / Factor);
            if (TargetUnit == null)
                return temp;
            else
                return temp * TargetUnit.Factor + TargetUnit.Offset;
        }
        /// <summary>
        /// Text form is that of the wrapped record.
        /// </summary>
        public override string ToString()
        {
            return Unit.ToString();
        }
    }

}
