/*
 * Binds three groups of drop-downs to a banner loader's size, position and promotion options. Each
 * group starts from the loader's current enum value and gets a listener. A change parses the
 * selection back into the loader's field, re-initialises the whole group so its drop-downs agree,
 * and reloads the banner.
 */
using UnityEngine;
using UnityEngine.UI;


using System.Collections.Generic;
using System;

public class SDKBannarTest : MonoBehaviour{

	public SDKBannerAdComponent admobBannerLoader;
    public DropDownItem[] bannerSizeTypeItemList;
    public DropDownItem[] positionTypeItemList;
    public DropDownItem[] bannerPromotOptionTypeItemList;

  
    [SerializeField]
    public List<string> bannerSizeTypes = new List<string>();
    [SerializeField]
    public List<string> positionTypes = new List<string>();


    void Start()
    {
        InitFoldItems();

    }

    [ContextMenu("InitFoldItems")]
    void InitFoldItems()
    {

        if (admobBannerLoader != null)
        {
            
            // The enum value both picks the selection and, through its type, supplies every member
            // name as an option.
            DropDownItem.Init(admobBannerLoader.ShowOption.Size, bannerSizeTypeItemList);
            DropDownItem.AddListener(ChangeAdmobBannerSizeType, bannerSizeTypeItemList);
            
            
            DropDownItem.Init(admobBannerLoader.ShowOption.Position, positionTypeItemList);
            DropDownItem.AddListener(ChangeLayoutPosition, positionTypeItemList);



            DropDownItem.Init(admobBannerLoader.promotBannerOption, bannerPromotOptionTypeItemList);
            DropDownItem.AddListener(ChangeAdmobBannerPromotOptionType, bannerPromotOptionTypeItemList);
            
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// Closes the current banner before the option changes, then loads a new one; any exception is
    /// logged rather than passed up.
    /// </summary>
    public void ChangeAdmobBannerPromotOptionType(DropDownItem changeItem)
    {
        if(admobBannerLoader == null)
        {
            return;
        }

        try{

        admobBannerLoader.CloseBanner();
        // Writes straight into the loader's field by ref; on a failed parse, the field keeps its
        // old value and the group is not re-initialised.
        if(changeItem.TryGetEnumValue<SDKBannerAdComponent.PromotBannerOption>(ref admobBannerLoader.promotBannerOption))
        {

            // Re-initialising does not raise ValueChangeEvent again, because Init stores the
            // selection before checking it, so this call does not recurse.
            DropDownItem.Init(admobBannerLoader.promotBannerOption, bannerPromotOptionTypeItemList);
        }
        admobBannerLoader.LoadBannerAd();
        }
        catch(Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ChangeAdmobBannerSizeType(DropDownItem changeItem)
    {

        if(admobBannerLoader == null)
        {
            return;
        }

        if(changeItem.TryGetEnumValue<PromotSystem.PromotBannerType>(ref admobBannerLoader.ShowOption.Size))
        {

            DropDownItem.Init(admobBannerLoader.ShowOption.Size, bannerSizeTypeItemList);
        }
        // Loads the banner even when parsing failed, so it comes back with the previous settings.
        admobBannerLoader.LoadBannerAd();

    }


    public void ChangeLayoutPosition(DropDownItem changeItem)
    {
        if(admobBannerLoader == null)
        {
            return;
        }
        if(changeItem.TryGetEnumValue<IronSourceBannerPosition>(ref admobBannerLoader.ShowOption.Position))
        {
            DropDownItem.Init(admobBannerLoader.ShowOption.Position, positionTypeItemList);
        }
        admobBannerLoader.LoadBannerAd();
    }

    public void CloseBannerAd()
    {
        admobBannerLoader.CloseBanner();
    }

    public void ShowBannerAd()
    {
        admobBannerLoader.LoadBannerAd();
        
    }
    
}
