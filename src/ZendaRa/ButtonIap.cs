using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// 内购按钮: shows the product's price; a click buys it through PluginManager, which answers
    /// with IAP_EVENT.
    /// </summary>
    public class ButtonIap : MonoBehaviour
    {
        public Text priceText;

        public void Init(IapProduct product)
        {
            priceText.text = product.price;
            Button btn = this.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone(ToneType.UI_Click);
                PluginManager.Instance.BuyProduct(product.productId);
            });
        }
    }
}
