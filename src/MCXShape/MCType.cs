namespace MCXShape
{
    public static class MCType
    {
        /// <summary>
        /// Menu description kinds of the Excel import; DESC_NONE selects no menu.
        /// </summary>
        public enum MenuDescriptionExcel
        {
            DESC_NONE = 0,
        }
    }
}
