namespace ZendaRa
{
    /// <summary>
    /// A store product: productId is the store's id, price the label its button shows.
    /// </summary>
    [System.Serializable]
    public class IapProduct
    {
        public string productId;
        public string price;
    }
}
