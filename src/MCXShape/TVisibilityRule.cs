namespace MCXShape
{
    /// <summary>
    /// One visibility rule of the project: its index in the rule table, its C name (VR_n) and
    /// its expression.
    /// </summary>
    public class TVisibilityRule
    {
        public int VRIndex;
        public string VRName;
        public string VRExpression;
    }
}
