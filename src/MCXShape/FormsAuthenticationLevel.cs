namespace MCXShape
{
    /// <summary>
    /// Permission levels as compared with frmOne's m_PermissionLevel.
    /// </summary>
    public enum FormsAuthenticationLevel
    {
        EDServices = 4,
    }
}
