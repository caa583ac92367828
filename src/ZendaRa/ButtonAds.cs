/*
 * Turns a button into a purchase paid with the profile's accumulated ad count. Init takes the
 * item's data and fills in the cost label. It colors both labels red when the count is below
 * adsNeed and green when the count covers it, then replaces the click handler. A click deducts
 * adsNeed and invokes successEvent when the item is affordable; otherwise it pushes a tip dialog
 * with its watch-ads option turned on. While the button is enabled, AdsFinishedEvent recolors the
 * labels through adsRefresh. Character, growth, weapon and equipment data each have their own case
 * with the same logic.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    public class ButtonAds : MonoBehaviour
    {
        /// <summary>
        /// Cost label; it is hidden together with coinImg once the item is at full level.
        /// </summary>
        public Text adsCoinText;
        public Text adsText;
        public Image coinImg;

        /// <summary>
        /// Kept from the last successful Init; adsRefresh reads its adsNeed.
        /// </summary>
        private ZendaRaObject zendaRaObject;
        /// <summary>
        /// Set by the last Init; while true, adsRefresh leaves the label colors unchanged.
        /// </summary>
        private bool isFullLevel;

        private void OnEnable()
        {
            // The subscription lasts only while the button is enabled, so a hidden button does not
            // recolor.
            StrategyGameData.Instance.profile.AdsFinishedEvent += adsRefresh;
        }

        private void OnDisable()
        {
            if (StrategyGameData.Instance != null)
            {
                StrategyGameData.Instance.profile.AdsFinishedEvent -= adsRefresh;
            }
        }

        private void adsRefresh()
        {
            // At full level the labels stay white.
            if (isFullLevel)
            {
                return;
            }
            // Uses the same threshold as the click handler: with AdsCount 3 and adsNeed 5 the
            // labels turn red, and with AdsCount 5 they turn green.
            if (StrategyGameData.Instance.profile.AdsCount < zendaRaObject.adsNeed)
            {
                adsCoinText.color = Color.red;
                adsText.color = Color.red;
            }
            else
            {
                adsCoinText.color = Color.green;
                adsText.color = Color.green;
            }
        }

        public void Init(ZendaRaObject zendaRaObject,Action successEvent,bool isFullLevel = false)
        {
            // Null data returns before any field is touched, so the previous item, level flag and
            // click handler stay in place.
            if (zendaRaObject == null)
            {
                return;
            }

            this.zendaRaObject = zendaRaObject;
            this.isFullLevel = isFullLevel;
            // The Button must be on this same object. Without it the error is logged and neither
            // the labels nor the handler are set, although zendaRaObject and isFullLevel have
            // already been updated.
            Button btn = this.GetComponent<Button>();
            if (null == btn)
            {
                Debug.LogError("CoinButton 为空");
                return;
            }

            // Label setup runs only when adsText is assigned; the click handler below is installed
            // either way.
            if (adsText != null)
            {
                // Each case casts to its concrete data class by objectType. A mismatched type and
                // class throws an InvalidCastException, and any other objectType leaves the labels
                // as they were.
                switch (zendaRaObject.objectType)
                {
                    case ZendaRaObjectType.CHARACTER:
                        CharacterData characterData = (CharacterData)zendaRaObject;
                        if (isFullLevel)
                        {
                            // A maxed item gets a disabled Button component, so clicks stop. It
                            // also gets the sprite at index 0 of the shared UI sprite array, white
                            // labels, and a hidden cost text and coin icon.
                            btn.enabled = false;
                            btn.image.sprite = ArcheryGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            // Maxed characters, weapons and equipment replace the button label
                            // from key 21; the growth case keeps its existing label text.
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < characterData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            // Appending an empty string turns adsNeed into text, so 5 becomes "5".
                            adsCoinText.text = characterData.adsNeed + string.Empty;
                        }
                        break;
                    case ZendaRaObjectType.CHARACTERGROW:
                        CharacterGrowData characterUpData = (CharacterGrowData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = ArcheryGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < characterUpData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = characterUpData.adsNeed + string.Empty;
                        }
                        break;
                    case ZendaRaObjectType.GUN:
                        WeaponData weaponData = (WeaponData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = ArcheryGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < weaponData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = weaponData.adsNeed + string.Empty;
                        }
                        break;
                    case ZendaRaObjectType.EQUIPMENT:
                        EquipData equipData = (EquipData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = ArcheryGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < equipData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = equipData.adsNeed + string.Empty;
                        }
                        break;
                }
            }

            // Removing earlier listeners first means repeated Init calls leave exactly one
            // code-added click handler.
            btn.onClick.RemoveAllListeners();
            // The lambda captures the zendaRaObject and successEvent parameters of this call, so
            // each Init's handler works with the data it was given.
            btn.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone(ToneType.UI_Click);
                switch (zendaRaObject.objectType)
                {
                    case ZendaRaObjectType.CHARACTER:
                        CharacterData characterData = (CharacterData)zendaRaObject;
                        // Affordability test: with AdsCount 7 and adsNeed 5, the click succeeds
                        // and leaves 2; with AdsCount 4, it fails and shows the tip.
                        if (StrategyGameData.Instance.profile.AdsCount >= characterData.adsNeed)
                        {
                            // The count is deducted before successEvent runs, so the callback
                            // already sees the reduced total.
                            StrategyGameData.Instance.profile.AdsCount -= characterData.adsNeed;
                            // Only the text is rewritten here; the colors stay as they were until
                            // AdsFinishedEvent fires or Init runs again.
                            adsCoinText.text = characterData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            // Tip key 20 is shown with isWatchAds set, so the dialog offers the
                            // watch-ads button instead of confirm.
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.CHARACTERGROW:
                        CharacterGrowData characterUpData = (CharacterGrowData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= characterUpData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= characterUpData.adsNeed;
                            adsCoinText.text = characterUpData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.GUN:
                        WeaponData weaponData = (WeaponData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= weaponData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= weaponData.adsNeed;
                            adsCoinText.text = weaponData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.EQUIPMENT:
                        EquipData equipData = (EquipData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= equipData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= equipData.adsNeed;
                            adsCoinText.text = equipData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                }
            });
        }
    }
}
