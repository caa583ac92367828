using System.Collections.Generic;
using System.Linq;

namespace ZendaRa
{
    /// <summary>
    /// 内购商品数据
    /// </summary>
    public class ZendaRaData : XJScriptableObject
    {
        public static ZendaRaData Instance;

        public List<IapProduct> iapProductDataList;
        public Dictionary<string, IapProduct> iapProductDataDictionary;

        public override void Init()
        {
            Instance = this;
            iapProductDataDictionary = iapProductDataList.ToDictionary(p => p.productId, p => p);
        }
    }
}
