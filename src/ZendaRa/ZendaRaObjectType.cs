namespace ZendaRa
{
    /// <summary>
    /// What a ZendaRaObject is, so that ad buttons know how to treat it.
    /// </summary>
    public enum ZendaRaObjectType
    {
        PROFILE,
        CHARACTER,
        CHARACTERGROW,
        GUN,
        EQUIPMENT,
    }
}
