/*
 * Connects the purchase flow to the game server for Google Play purchases. StartPurchase and
 * CompletePurchase keep the caller's callbacks in fields, then send server requests built from a
 * lazily created PurchaseConfig. The server response handlers later call those stored callbacks,
 * so they belong to the most recent call. A start response may require parental confirmation: this
 * goes through ConfirmPurchaseDelegate and, if accepted, through a further confirm request before
 * the purchase proceeds. Setup failures, aborted purchases and server errors become
 * InAppPurchaseException values passed to PurchaseErrorDelegate, while successful completions
 * update shared network data and call PurchaseSuccessDelegate.
 */
namespace Telrorex.Network
{
	using System;
	using UnityEngine;
	using Framework;

	public class InAppPurchaseControlTelrorex : InAppPurchaseControlTrois
	{
		/// <summary>
		/// 課金設定
		/// </summary>
		public class PurchaseConfig
		{
			public int language;
			public int platform_id;
			public int store_id;
			public string bundle_id;
		}

		/// <summary>
		/// Created on first access through PurchaseConfigInfo and reused by every later request.
		/// </summary>
		protected PurchaseConfig m_purchaseConfig;
		public PurchaseConfig PurchaseConfigInfo
		{
			get
			{
				if (m_purchaseConfig == null)
				{
					m_purchaseConfig = GetPurchaseConfig();
				}

				return m_purchaseConfig;
			}
		}

		//確認
		public delegate void ConfirmAcceptDelegate(string uniq_id);
		public delegate void ConfirmDenyDelegate(string uniq_id);
		/// <summary>
		/// Receives the product and uniq_id, plus the two handlers the UI must call with that
		/// uniq_id to accept or decline the parental check.
		/// </summary>
		public delegate void ConfirmDelegate(
			  InAppPurchase.ProductInfo pinfo, string uniq_id
			, ConfirmAcceptDelegate acceptDlgt, ConfirmDenyDelegate denyDlgt);
		protected ConfirmDelegate m_confirmDlgt;
		public ConfirmDelegate ConfirmPurchaseDelegate
		{
			set
			{
				m_confirmDlgt = value;
			}

			get
			{
				return m_confirmDlgt;
			}
		}

		//成功
		public delegate void SuccessDelegate(InAppPurchase.TransactionInfo? tinfo, int cp, int destination);
		public SuccessDelegate PurchaseSuccessDelegate { get; set; }
		//エラー
		public delegate bool ErrorDelegate(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception);
		/// <summary>
		/// When no handler is set, OnPurchaseFailure reports false.
		/// </summary>
		public ErrorDelegate PurchaseErrorDelegate { get; set; }

		/// <summary>
		/// Shared by the start, complete and under-age confirm requests.
		/// </summary>
		private ConnectBase m_connector = new ConnectBase();// サーバー接続


		#region InAppPurchaseControl

			//Singletonのawake
			protected override void OnSingletonAwake()
			{
				base.OnSingletonAwake();
				// Subscribed in awake and removed in destroy, so the handlers live exactly as long
				// as the singleton.
				this.SetupFailedCallback += this.OnSetupFailed;
				this.PurchaseAbortedCallback += this.OnPurchaseAborted;
			}

			//Singletonのdestroy
			protected override void OnSingletonDestroy()
			{
				base.OnSingletonDestroy();
				this.SetupFailedCallback -= this.OnSetupFailed;
				this.PurchaseAbortedCallback -= this.OnPurchaseAborted;
			}

			//購入::　成功
			private void OnPurchaseSuccess(InAppPurchase.TransactionInfo? tinfo, int cp, int destination)
			{
				if( this.PurchaseSuccessDelegate != null )
				{
					this.PurchaseSuccessDelegate(tinfo, cp, destination);
				}
			}

			//購入::　失敗
			private bool OnPurchaseFailure(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception)
			{
				bool result = false;
				if( this.PurchaseErrorDelegate != null )
				{
					result = this.PurchaseErrorDelegate(tinfo, error_code, exception);
				}

				return result;
			}

			//セットアップ::　失敗
			private void OnSetupFailed(string message)
			{
				// A setup failure has no transaction, so it is reported with a null transaction
				// and code 0.
				this.OnPurchaseFailure(null, 0, new InAppPurchaseException(InAppPurchaseException.InAppPurchaseExceptionCause.SDK_SETUP_FAILED, message));
			}

			//購入::　失敗の原因を トランザクション　にして、最寄りの失敗処理へ持ってく
			private void OnPurchaseAborted(InAppPurchase.TransactionInfo? tinfo, InAppPurchaseControl.PURCHASE_START_RESULT result_status)
			{
				// Any status other than ABORTED or DEFERRED stays OTHER.
				InAppPurchaseException.InAppPurchaseExceptionCause exception_cause = InAppPurchaseException.InAppPurchaseExceptionCause.OTHER;
				switch (result_status)
				{
					case InAppPurchaseControl.PURCHASE_START_RESULT.ABORTED:
					{
						exception_cause = InAppPurchaseException.InAppPurchaseExceptionCause.ABORTED;
					}
					break;

					case InAppPurchaseControl.PURCHASE_START_RESULT.DEFERRED:
					{
						exception_cause = InAppPurchaseException.InAppPurchaseExceptionCause.DEFERRED;
					}
					break;
				}

				this.OnPurchaseFailure(tinfo, 0, new InAppPurchaseException(exception_cause, string.Empty));
			}

			//商品リスト取得
			public override bool FetchProductList(
				Action<InAppPurchaseControl.ProductInfoBase[], bool> successCallback, 
				Action failureCallback)
			{
				// No request is sent here; the callbacks are only stored. The list is delivered
				// when SetProductList is called with a server response.
				this.FetchProductListSuccessCallback = successCallback;
				this.FetchProductListFailureCallback = failureCallback;

				return true;
			}


		/// <summary>
		/// Each field holds the callbacks of the latest call only; a second StartPurchase before
		/// the first response arrives overwrites them.
		/// </summary>
		private Action<InAppPurchaseControl.ProductInfoBase[], bool> FetchProductListSuccessCallback;
		private Action FetchProductListFailureCallback;
		private Func< string, string, bool> StartPurchaseSuccessCallback;
		private Action<InAppPurchaseControl.PURCHASE_START_RESULT> StartPurchaseFailureCallback;
		private Action CompletePurchaseSuccessCallback;
		private Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> CompletePurchaseFailureCallback;

		//購入開始
		public override bool StartPurchase(string productID,
			Func<string, string, bool> successCallback,
			Action<InAppPurchaseControl.PURCHASE_START_RESULT> failureCallback)
		{
			this.StartPurchaseSuccessCallback = successCallback;
			this.StartPurchaseFailureCallback = failureCallback;
			bool bRet = false;
			{
				PurchaseConfig conf = this.PurchaseConfigInfo;
				// Returns whatever the connector returns for the send. The actual outcome arrives
				// later in startPurchaseGoogle_dlgt or startPurchase_ErrHandler.
				bRet = this.m_connector.Request(IapStartIapPurchaseGoogleRequest.Create(
					conf.language, conf.platform_id, conf.store_id, productID, conf.bundle_id
				), this.startPurchaseGoogle_dlgt, false, false, new ServerWebAccessManager.ErrorMessageHandler(this.startPurchase_ErrHandler), null);
			}
			return bRet; 
		}

		//購入終了
		public override bool CompletePurchase(string transactionID, string orderID,
			string productID, string receiptEncoded, bool isLeftoverTransaction,
			Action successCallback, 
			Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> failureCallback)
		{
			this.CompletePurchaseSuccessCallback = successCallback;
			this.CompletePurchaseFailureCallback = failureCallback;
			bool bRet = false;
			{
				PurchaseConfig conf = this.PurchaseConfigInfo;
				// isLeftoverTransaction is sent as 1 or 0. Ordinary and fatal errors get separate
				// handlers, though both report the same way.
				bRet = this.m_connector.Request(IapCompleteIapPurchaseGoogleRequest.Create(
					conf.language, conf.platform_id, conf.store_id, transactionID, receiptEncoded, isLeftoverTransaction? 1 : 0, conf.bundle_id
				), this.completePurchaseGoogle_dlgt, false, false, new ServerWebAccessManager.ErrorMessageHandler(this.completePurchase_ErrHandler),new ServerWebAccessManager.ErrorMessageHandler(this.completePurchase_FatalErrHandler));
			}
			return bRet; 
		}

			//課金設定を取得
			private PurchaseConfig GetPurchaseConfig()
			{
				PurchaseConfig ret = new PurchaseConfig();
				ret.language = (int)GameDef.eLANGUAGE.ENGLISH;	// InApp側で利用するのでENGLISHで返す
				// Platform and store are fixed to Android and Google Play, whatever device runs
				// the code.
				ret.platform_id = (int)GameDef.ePLATFORM.ANDROID;
				ret.store_id = (int)GameDef.eSTORE.GOOGLE_PLAY;
				ret.bundle_id = BundleVersion.GetBundleIdentifier();
				return ret;
			}

		#endregion InAppPurchaseControl


		#region Dialog by Connector

			public void SetProductList(bool success, ServerWebResponse res)
			{
				// An unsuccessful response produces no callback here.
				if (success && res.IsSuccess() == true)
				{
					CpShopProductData[] product_list = null;
					// Both response types carry product_list; any response that is not
					// IapCpProductListResponse is read as GameShopHeartListResponse.
					if(res is IapCpProductListResponse)
					{
						IapCpProductListResponse sub_res = res as IapCpProductListResponse;
						product_list = sub_res.product_list;
					}
					else
					{
						GameShopHeartListResponse sub_res = res as GameShopHeartListResponse;
						product_list = sub_res.product_list;
					}

					// Each entry maps product_id to productID and add_cp_total to addCp; the list
					// is then passed on with true.
					InAppPurchaseControl.ProductInfoBase[] productList = Array.ConvertAll(product_list, id => {
						return new InAppPurchaseControl.ProductInfoBase {
							productID = id.product_id,
							addCp = id.add_cp_total,
						};
					});

					if (this.FetchProductListSuccessCallback != null)
					{
						this.FetchProductListSuccessCallback(productList, true);
					}
				}
			}

			//SDK　* 商品リスト::　失敗
			public bool productList_ErrHandler(ServerWebResponse res)
			{
				// Reports the failure and returns true to the connector.
				FetchProductListFailureCallback();

				return true;
			}
		#endregion Dialog by Connector


		#region StartPurchase by Connector

			//起動::　成功
			private void startPurchaseGoogle_dlgt(bool success, ServerWebResponse res)
			{
				if (success && res.IsSuccess() == true)    // ゲーム = uniq_id→SDK、SDK = uniq_id→サーバー、サーバー＝child_params→SDK
				{
					IapStartIapPurchaseGoogleResponse sub_res = res as IapStartIapPurchaseGoogleResponse;
					// Any flag value other than OFF means parental confirmation is required.
					this.startPurchaseCommon(
						sub_res.need_parental_confirm != (int)GameDef.eNEED_PARENTAL_CONFIRM_FLAG.OFF, 
						sub_res.item_id, 
						sub_res.uniq_id);
				}

			}

				//起動::　確認
				private void startPurchaseCommon(bool need_parental_confirm, string item_id, string uniq_id)
				{
					// If confirmation is required but no ConfirmPurchaseDelegate is set, the start
					// is reported as REJECTED.
					if (need_parental_confirm == true)
					{
						if (this.ConfirmPurchaseDelegate != null)
						{
							InAppPurchase.ProductInfo pinfo;
							{
								pinfo = new InAppPurchase.ProductInfo();
								this.GetProductInfo(ref pinfo, item_id);
							}
							// The UI decides: ConfirmUnderAgeAccepted sends a server confirm, and
							// ConfirmUnderAgeDenied reports REJECTED.
							this.ConfirmPurchaseDelegate(pinfo, uniq_id, this.ConfirmUnderAgeAccepted, this.ConfirmUnderAgeDenied);
						}
						else
						{
							// 課金失敗
							this.StartPurchaseFailureCallback(
									InAppPurchaseControl.PURCHASE_START_RESULT.REJECTED
								);
						}

					}
					else
					{
						//SDK::　終了
						// 課金開始
						if( !this.StartPurchaseSuccessCallback(item_id, uniq_id) )
						{
							// A false return from the caller's success callback is reported as
							// TO_PURCHASE_SYSTEM_FAILURE.
							this.OnPurchaseFailure(null, 0, new InAppPurchaseException(InAppPurchaseException.InAppPurchaseExceptionCause.TO_PURCHASE_SYSTEM_FAILURE, string.Empty));
						}
					}
				}

			//SDK　* 起動::　失敗
			private bool startPurchase_ErrHandler(ServerWebResponse res)
			{
				// Both the caller's failure callback and PurchaseErrorDelegate are told. The
				// return value is the error delegate's answer, and the message comes from
				// res.exception when present.
				this.StartPurchaseFailureCallback(
						InAppPurchaseControl.PURCHASE_START_RESULT.FAILURE
					);
				return this.OnPurchaseFailure(null, 0, new InAppPurchaseException(
					InAppPurchaseException.InAppPurchaseExceptionCause.PURCHASE_SERVER_RESPONSE, (res != null && res.exception != null)? res.exception.Message : string.Empty));
			}


					//確認::　承認
					private void ConfirmUnderAgeAccepted(string uniq_id)
					{
						// No error handlers are passed, so only confirmPurchase_dlgt reacts to the
						// response.
						this.m_connector.Request(PaymentConfirmPurchaseUnderAgeRequest.Create(uniq_id), 
							this.confirmPurchase_dlgt, true, false, null, null);
					}

					//確認::　キャンセル
					private void ConfirmUnderAgeDenied(string uniq_id)
					{
						// Declining sends no request and reports REJECTED straight away.
						this.StartPurchaseFailureCallback(
								InAppPurchaseControl.PURCHASE_START_RESULT.REJECTED
							);
					}

					//確認::　成功
					private void confirmPurchase_dlgt(bool success, ServerWebResponse res)
					{
						if (success && res.IsSuccess() == true)
						{
							PaymentConfirmPurchaseUnderAgeResponse sub_res = res as PaymentConfirmPurchaseUnderAgeResponse;

							//SDK::　終了
							if( !this.StartPurchaseSuccessCallback(sub_res.item_id, sub_res.uniq_id) )
							{
								this.OnPurchaseFailure(null, 0, new InAppPurchaseException(InAppPurchaseException.InAppPurchaseExceptionCause.TO_PURCHASE_SYSTEM_FAILURE, string.Empty));
							}
						}
					}


		#endregion StartPurchase by Connector

		#region Purchase by Connector

			//CP::　成功
			private void completePurchaseGoogle_dlgt(bool success, ServerWebResponse res)
			{
				if (success && res.IsSuccess() == true)
				{
					IapCompleteIapPurchaseGoogleResponse sub_res = res as IapCompleteIapPurchaseGoogleResponse;
					// Read before the success callback runs, so OnPurchaseSuccess receives the
					// transaction that was current when the response arrived.
					InAppPurchase.TransactionInfo? tinfo = this.CurrentTransactionInfo;

					//SDK::　終了
					this.CompletePurchaseSuccessCallback();

					#region データを反映させなければならない
					// The response is stored in the shared network data before
					// PurchaseSuccessDelegate is called.
					TelrorexComm.networkData.Set(sub_res);
					#endregion データを反映させなければならない

					// cp_destination is passed as the cp argument, and destination is passed as 0.
					this.OnPurchaseSuccess(tinfo, sub_res.cp_destination, 0);
				}
				else
				{
					// Unlisted codes stay FAILURE; for example, res_code 301 gives INVALID_RECEIPT
					// and 400 gives PURCHASE_PENDING.
					InAppPurchaseControl.PURCHASE_COMPLETE_RESULT complete_result_status = InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.FAILURE;

					if (res.res_code == 301)
					{
						complete_result_status = InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.INVALID_RECEIPT;
					}
					else if (res.res_code == 50201)
					{
						complete_result_status = InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.RECEIPT_FOR_OTHER_ACCOUNT;
					}
					else if (res.res_code == 400)
					{
						complete_result_status = InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.PURCHASE_PENDING;
					}

					this.CompletePurchaseFailureCallback(complete_result_status);
				}
			}

			//CP::　失敗
			private bool completePurchase_ErrHandler(ServerWebResponse res)
			{
				InAppPurchase.TransactionInfo? tinfo = this.CurrentTransactionInfo;
				// Uses code 0 and a null exception when res is null; returns false to the
				// connector.
				this.OnPurchaseFailure(tinfo,
					(res != null)? res.res_code : 0,
					(res != null)? res.exception : null
				);

				return false;
			}

			//CP::　致命的なエラー
			private bool completePurchase_FatalErrHandler(ServerWebResponse res)
			{
				InAppPurchase.TransactionInfo? tinfo = this.CurrentTransactionInfo;
				// Reports the same way as completePurchase_ErrHandler.
				this.OnPurchaseFailure(tinfo,
					(res != null)? res.res_code : 0,
					(res != null)? res.exception : null
				);

				return false;
			}

		#endregion Purchase by Connector

	}
}
