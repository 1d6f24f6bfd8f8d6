#define USE_CODE_STAGE

using System;
using UnityEngine;
using UnityEngine.Purchasing;

#if USE_CODE_STAGE
using CodeStage.AntiCheat.ObscuredTypes;
#endif //USE_CODE_STAGE

#pragma warning disable 0618

/// <summary>
/// 인앱 결제 매니저
/// </summary>
public class YSIAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// 인스턴스
    /// </summary>
    public static YSIAPManager Instance;

    /// <summary>
    /// 인앱 아이템 정보 리스트
    /// </summary>
    public IAPItemInfo[] m_iapItemInfoList;

    /// <summary>
    /// 구매기
    /// </summary>
    private IStoreController m_storeController;

    /// <summary>
    /// 구입확장 제품
    /// </summary>
    private IExtensionProvider m_storeExtensionProvider;
    
    /// <summary>
    /// 구매 효과음
    /// </summary>
    public AudioClip m_buyFx;
    
    /// <summary>
    /// 초기화
    /// </summary>
    protected void Awake()
    {
        Instance = this;

        //초기화 되지 않았을 경우
        if (this.m_storeController == null)
        {
            //구입할 제품 세팅
            InitializePurchasing();
        }
    }
    
    /// <summary>
    /// 시작
    /// </summary>
    private void Start()
    {
    }
    
    /// <summary>
    /// 구입할 제품 세팅
    /// </summary>
    public void InitializePurchasing()
    {
        //초기화 되었을 경우
        if (IsInitialized())
        {
            return;
        }

        //빌더 생성
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < this.m_iapItemInfoList.Length; i++)
        {
            //제품ID, 제품타입, 앱스토어 리스트, 구글플레이 리스트
            builder.AddProduct(this.m_iapItemInfoList[i].IAPItemId, 
                               this.m_iapItemInfoList[i].GooglePlayIAPProductType, 
                               new IDs()
                               {
                                   { this.m_iapItemInfoList[i].AppstoreIAPItemId, AppleAppStore.Name },   
                                   { this.m_iapItemInfoList[i].GooglePlayIAPItemId, GooglePlay.Name }
                               }
            );
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 초기화 되었는지 여부 반환
    /// </summary>
    /// <returns></returns>
    public bool IsInitialized()
    {
        //구매기가 존재하고, 확장제품이 제공되는 경우
        return this.m_storeController != null && this.m_storeExtensionProvider != null;
    }

    /// <summary>
    /// 제품 리스트 반환
    /// </summary>
    /// <returns></returns>
    public Product[] GetProductList()
    {
        if (IsInitialized())
        {
            return this.m_storeController.products.all;
        }

        return null;
    }

    /// <summary>
    /// 초기화 성공
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.m_storeController = controller;
        this.m_storeExtensionProvider = extensions;
    }

    /// <summary>
    /// 초기화 실패
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// 제품ID로 구입
    /// </summary>
    /// <param name="productId"></param>
    public void BuyProductID(string productId)
    {
        try
        {
            //초기화 되었을 경우
            if (IsInitialized())
            {
                //제품 검색
                Product product = this.m_storeController.products.WithID(productId);
                
                //제품이 존재하고, 구입 가능할 경우
                if (product != null && product.availableToPurchase)
                {
                    //구입 해라
                    this.m_storeController.InitiatePurchase(product);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 인앱(진짜돈) 구매 처리
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //전체 인앱 리스트 프리셋
        for (int i = 0; i < this.m_iapItemInfoList.Length; i++)
        {
            //해당 아이템일 경우
            if (string.Equals(args.purchasedProduct.definition.id, this.m_iapItemInfoList[i].IAPItemId, StringComparison.Ordinal))
            {
                // 이 곳에서 플레이어 증표 충전.
                YSPlayerData.AddMana(this.m_iapItemInfoList[i].IAPItemBaseAmount + this.m_iapItemInfoList[i].IAPItemExtraAmount);

                //데이터 저장
                YSPlayerData.Save();
                YSSceneManager.CurrentSceneManager.RefreshAllUI();

                YSSoundManager.Instance.PlayFx(this.m_buyFx);
                
                //GA ITEM
                YSGAManager.Instance.LogItem(
                    new ItemHitBuilder().
                    SetTransactionID(args.purchasedProduct.definition.storeSpecificId).            //TransactionId - e.g.: “123”
                    SetName(args.purchasedProduct.metadata.localizedTitle).                        //Item Name - e.g.: “Very Special Sword +9”
                    SetCategory("IAP"). 			                                                //Category: - E.g.: “IAP” to indicate an In-App Purchase
                    SetPrice(this.m_iapItemInfoList[i].IAPItemPriceForLog).                        //Price for one item - e.g.: 0.50
                    SetQuantity(1)								                                    //Quantity purchased - e.g.: 12
                ); 
                
                YSGAManager.Instance.LogTransaction( 
                    new TransactionHitBuilder().       
                    SetTransactionID("KRW" + this.m_iapItemInfoList[i].IAPItemPriceForLog.ToString()).  //Order id - e.g.. “123” 
                    SetAffiliation(Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "Android").         //Store name - e.g.: “OnSale” 
                    SetRevenue(this.m_iapItemInfoList[i].IAPItemPriceForLog * 0.7f).                                  //Total revenue - e.g.: “4.99”
                    SetTax(this.m_iapItemInfoList[i].IAPItemPriceForLog * 0.3f).                                      //Total tax - e.g:  “1.04”
                    SetShipping(0)                                                                  //Shipping cost - e.g.: “0.75”
                ); 

                break;
            }
        }

        // Indicate we have handled this purchase, we will not be informed of it again.
        // 이 구입을 완료했음을 알리고 앱 앙입을 통지하지 않는다.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// 구입 실패
    /// </summary>
    /// <param name="product"></param>
    /// <param name="failureReason"></param>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

    /// <summary>
    /// 기존에 구입한 상품 복원
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_storeExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
            });
        }
    }
}
