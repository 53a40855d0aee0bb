/*
 * Gathers static helpers shared across the game: time and enum conversion, uniform and weighted
 * random picks, UI button and collider toggling, swept-sphere collision tests, 16-bit angle
 * encoding, filtering of characters that need more than three UTF-8 bytes, Android bridge calls,
 * and small serializable containers such as no-repeat draws, bit flags and a deferred prefab
 * loader. Most methods stand alone. The no-repeat draw types build on CopyArray and Swap, and
 * JudgeCollision builds on ColiCore. PrefabFile needs LoadReq before Initialize, with Deinitialize
 * and UnloadReq releasing what LoadReq requested.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Telrorex
{
    public class Util
    {
		/// <summary>
		/// Uses the current culture's group separator; CommaDelimitedString formats 1234567 as
		/// 1,234,567 where that separator is a comma, and 0 as 0.
		/// </summary>
		public static readonly string CommaDelimitedFormat = "#,0";

		private static readonly float c_radian2anglefactor = 10430.378f;

		public static float deltaTime{

			get{ return Time.deltaTime;}
		}

		// ミリ秒に変換
        public static int ToMilliseconds(float in_sec)
        {
            // The cast truncates toward zero any fraction left in TotalMilliseconds.
            int milliseconds = (int)System.TimeSpan.FromSeconds(in_sec).TotalMilliseconds;
            return milliseconds;
        }

        public static double ToSeconds(int in_millisecond)
        {
            var seconds = (float)System.TimeSpan.FromMilliseconds(in_millisecond).TotalSeconds;
            return seconds;
        }

		/// <summary>
		/// Counts names, so two members sharing one value count as two.
		/// </summary>
		public static int EnumLength(System.Type in_type)
		{
			return System.Enum.GetNames(in_type).Length;
		}

		public static int EnumLength<T>()
		{
			return System.Enum.GetNames(typeof(T)).Length;
		}

        /// <summary>
        /// Calls in_action once per value that Enum.GetValues returns; T must be an enum type or
        /// GetValues throws.
        /// </summary>
        public static void ForeachEnum<T>(System.Action<T> in_action)
        {
            var values = System.Enum.GetValues(typeof(T));
            foreach (T value in values)
                in_action(value);
        }

        /// <summary>
        /// 配列からランダムにアイテムを取得
        /// </summary>
        public static T SimpleRandomItem<T>(T[] in_items)
        {
            // Random.Range with int bounds excludes the maximum, so every index from 0 to Length -
            // 1 is equally likely; the array must not be empty.
            T item = in_items[UnityEngine.Random.Range(0, in_items.Length)];
            return item;
        }

		/// <summary>
		/// リストからランダムにアイテムを取得
		/// </summary>
		public static T SimpleRandomItem<T>(List<T> in_itemList)
		{
			T item = in_itemList[UnityEngine.Random.Range (0, in_itemList.Count)];
			return item;
		}

		/// <summary>
		/// エナム型のすべての値の中からランダムで値を取得
		/// </summary>
		public static T SimpleRandomEnum<T>()
		{
			System.Array enumValues = System.Enum.GetValues(typeof(T));
			// Same uniform pick over the values GetValues returns, boxed in the Array and cast
			// back to T.
			T item = (T)enumValues.GetValue(UnityEngine.Random.Range(0, enumValues.Length));
			return item;
		}

		/// <summary>
		/// 重み付けでランダムにアイテムを取得する
		/// （内容を編集しないため、引数はランダムアイテムリストのまま）
		/// </summary>
		public static T RandomItem<T>(List<random_item_t<T>> in_randomItemList)
		{
			// Sums every weight so that the pick below lands on each item with a chance
			// proportional to its weight.
			System.Func<float> get_sum = ()=>{
				float sum = 0;
				in_randomItemList.ForEach(item=>sum += item.weight);
				return sum;
			};

			var random = UnityEngine.Random.Range(0.0f, get_sum());

			// Stops before the last item so any remainder, including a float draw equal to the
			// full sum, falls to the last item. Example: weights 1 and 3 sum to 4; a draw of 0.5
			// returns the first item, while 2.5 fails the first test and returns the second.
			for(int i = 0; i < in_randomItemList.Count - 1; i++)
			{
				var work = in_randomItemList[i];
				if(random < work.weight) return work.value;
				random -= work.weight;
			}

			// The list must hold at least one item, or this index is -1.
			var num = in_randomItemList.Count - 1;
			return in_randomItemList[num].value;
		}

		/// <summary>
		/// 文字列定数からEnumの値を取得する
		/// </summary>
		public static T FindEnumValue<T>(string in_str, T in_default_value)
		{
			var result = in_default_value;

			var str_list = System.Enum.GetNames(typeof(T)); ;
			var value_list = System.Enum.GetValues(typeof(T)) as T[];

			// GetNames and GetValues list members in the same order, so the index of a matching
			// name picks its value. Matching is exact and case-sensitive; with no match
			// in_default_value is returned.
			var index = System.Array.FindIndex(str_list, str=> str == in_str);

			if(index >= 0){
				result = value_list[index];
			}

			return result;
		}

		public static void SetEnableButtons(GameObject ui, bool active, bool not_fade = false)
		{
			var buttonList = ui.GetComponentsInChildren<UIButton>();
			// Disabling with not_fade turns off only the colliders, so clicks stop while each
			// button's isEnabled is left as it is.
			if(!active && not_fade){
				foreach(var button in buttonList)
				{
					button.gameObject.GetComponent<Collider>().enabled = false;
				}
			} else {
				foreach(var button in buttonList)
				{
					if(button.isEnabled == active) {
						button.gameObject.GetComponent<Collider>().enabled = !active;
					}
					button.isEnabled = active;
				}
			}
		}

		public static bool IsActive(GameObject in_go)
		{
			// A null object counts as inactive without asking the pool manager.
			if(in_go == null) return false;

			return Framework.PoolManager.IsActive(in_go);
		}

		public static void SetEnableCollider(GameObject in_go, bool in_is_active)
		{
			// GetComponentsInChildren without includeInactive skips colliders on inactive objects;
			// colliders on in_go itself are included.
			var collierList = in_go.GetComponentsInChildren<Collider>();

			foreach(var colier in collierList){
				colier.enabled = in_is_active;
			}
		}
		/// <summary>
		/// スプライトのプレフィックスからスプライト名を探す
		/// </summary>
		public static string FindSpriteName(UIAtlas in_atlas, string in_prefix)
		{
			// Returns the first sprite in atlas order whose name starts with in_prefix, or null
			// when none does.
			int i = in_atlas.spriteList.FindIndex(d=>d.name.StartsWith(in_prefix));
			return (i >= 0)? in_atlas.spriteList[i].name : null;
		}

		/// <summary>
		/// スプライトのプレフィックスとスプライト番号からスプライト名を探す
		/// </summary>
		public static string FindSpriteName(UIAtlas in_atlas, string in_prefixFormat, int in_number)
		{
			// in_prefixFormat is a string.Format pattern; for example "icon_{0:D2}" with 3
			// searches for the prefix "icon_03".
			return FindSpriteName(in_atlas, string.Format(in_prefixFormat, in_number));
		}

		public static string CommaDelimitedString(int in_num)
		{
			return in_num.ToString(CommaDelimitedFormat);
		}
			
		/// <summary>
		/// Replaces io_array with a new array of in_size elements of the same element type, keeping
		/// the overlapping prefix; an array already of that length is left untouched, not copied.
		/// </summary>
		public static void ArrayResize(ref System.Array io_array, int in_size)
		{
			if (io_array.Length != in_size)
			{
				var new_array = System.Array.CreateInstance(io_array.GetType().GetElementType(), in_size);
				System.Array.Copy(io_array, new_array, Mathf.Min(io_array.Length, new_array.Length));
				if (new_array.Length > io_array.Length)
				{
					// New slots repeat the last old element, so [1, 2] resized to 4 becomes [1, 2,
					// 2, 2]; for reference types they share that element's reference.
					if (io_array.Length >= 1)
					{
						for (int i = (io_array.Length); i < new_array.Length; ++i)
						{
							System.Array.Copy(io_array, (io_array.Length - 1), new_array, i, 1);
						}
					}
					else
					{
						// An empty source has no element to repeat, so each new slot gets a fresh
						// instance from the element type's parameterless constructor.
						var type = new_array.GetType();
						var t = type.GetElementType();
						for (int i = (io_array.Length); i < new_array.Length; ++i)
						{
							var item = System.Activator.CreateInstance(t);
							new_array.SetValue(item, i);
						}
					}
				}
				io_array = new_array;
			}
		}

		/// ==========================================================================
		/// <summary>
		/// シリアライズ化(Binaryフォーマッに対応した型で有効)を行い、オブジェクトのコピーを生成
		/// </summary>
		/// <param name="in_data">複製するオブジェクト</param>
		/// <returns>複製オブジェクト</returns>
		public static T Clone<T>(T in_data) {

			// Deep copy through an in-memory BinaryFormatter round trip; in_data and everything it
			// references must be serializable, or Serialize throws.
			using(MemoryStream stream = new MemoryStream())
			{
				//BinaryFormatterを用いた手法
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, in_data);
				// Rewinds so Deserialize reads from the start of what Serialize wrote.
				stream.Position = 0;

				return (T)formatter.Deserialize(stream);
			}
		}
		/// ==========================================================================
		/// <summary>
		/// 値を入れ替える
		/// </summary>
		/// <param name="io_lhs">値1</param>
		/// <param name="io_rhs">値2</param>
		public static void Swap<T>(ref T io_lhs, ref T io_rhs) {
			T temp = io_lhs;
			io_lhs = io_rhs;
			io_rhs = temp;
		}

		/// <summary>
		/// アニメーションが終了したかどうか
		/// </summary>
		/// <returns>true:終了,false:終了していない</returns>
		/// <param name="animator">Animator</param>
		public static bool IsAnimationFinished(Animator in_animator) {
			// Checks only layer 0's current state for the "destroy" tag, so this turns true as
			// soon as that state is entered, not when its clip ends.
			return in_animator.GetCurrentAnimatorStateInfo(0).IsTag("destroy");
		}

		public static void CopyArray<T>(ref T[] dst, T[] src)
		{
			// A null or empty src leaves dst unchanged; otherwise dst gets a fresh array holding
			// the same elements, so resizing or reassigning slots in one does not touch the other.
			if(src != null && 0 < src.Length){
				dst = new T[src.Length];
				src.CopyTo(dst, 0);
			}
		}

		/// <summary>
		/// 安全にオブジェクトを削除する
		/// </summary>
		public static void SafeDestroy(GameObject in_gameObject)
		{
			if(in_gameObject != null)
			{
				GameObject.Destroy(in_gameObject);
			}
		}

		/// <summary>
		/// The ref overloads also null the caller's variable, so later checks see null at once even
		/// though Destroy takes effect at the end of the frame.
		/// </summary>
		public static void SafeDestroy(ref GameObject in_gameObject)
		{
			if(in_gameObject != null)
			{
				GameObject.Destroy(in_gameObject);
				in_gameObject = null;
			}
		}

		public static void SafeDestroyGameObject<T>(ref T in_component) where T : MonoBehaviour
		{
			if(in_component != null)
			{
				GameObject.Destroy(in_component.gameObject);
				in_component = null;
			}
		}

		/// <summary>
		/// 衝突判定コアに移動補正処理を加えた関数
		/// ※呼び出し先に移動を任せれるので、呼び出し元で移動している場合はJudgeCollisionを使った方がいい気がします
		/// </summary>
		public static bool ColiCorePush(Vector3 opos0, ref Vector3 npos0, float ra0, Vector3 opos1, ref Vector3 npos1, float ra1)
		{
			// Same swept test as ColiCore, but on a hit it also pulls both new positions back
			// along their moves to the moment of first contact. Example: sphere 0 of radius 1
			// moves from (0,0,0) to (10,0,0) while sphere 1 of radius 1 stays at (5,0,0); then a =
			// 100, b = -50, c = 21, d = 400, so t = 0.3 and npos0 becomes (3,0,0), exactly 2 from
			// the other centre.
			float r;
			
			float ox = opos0.x - opos1.x;
			float oy = opos0.y - opos1.y;
			float oz = opos0.z - opos1.z;
			// (ox, oy, oz) is the offset between the centres before the move and (dx, dy, dz) how
			// that offset changes during it, so at fraction s of the move the offset is o + s
			// times that change.
			float dx = npos0.x - npos1.x - ox;
			float dy = npos0.y - npos1.y - oy;
			float dz = npos0.z - npos1.z - oz;
			
			// a is zero when neither sphere moves relative to the other; that case reports no hit,
			// even for spheres that already overlap.
			float a = dx * dx + dy * dy + dz * dz;
			if (a == 0)
			{
				return false;
			}
			
			r = ra0 + ra1;
			
			// Setting the squared offset equal to r squared gives a·s² + 2b·s + c = 0; d below is
			// a quarter of its discriminant, negative when the spheres never come within r.
			float b = ox * dx + oy * dy + oz * dz;
			float c = ox * ox + oy * oy + oz * oz - r * r;
			float d = b * b - a * c;
			
			if (d < 0)
			{
				return false;
			}
			else if (c <= 0)
			{
				// c <= 0 means they overlap before the move, so both keep their old positions.
				npos0.x = opos0.x;
				npos0.y = opos0.y;
				npos0.z = opos0.z;
				npos1.x = opos1.x;
				npos1.y = opos1.y;
				npos1.z = opos1.z;
				
				return true;
			}
			else if (a + b + b + c <= 0)
			{
				// do nothing
			}
			else
			{
				// Reached only when they overlap neither at the start nor at the end: b >= 0 means
				// they are not closing, and -b >= a puts the closest approach at or past the end
				// of the move, so neither case touches.
				if (b >= 0)
				{
					return false;
				}
				if (-b >= a)
				{
					return false;
				}
			}
			
			// The smaller root is the first moment of contact, between 0 and 1 here; each sphere
			// is moved only that fraction of its own step.
			float t = -(b + Mathf.Sqrt(d)) / a;
			npos0.x = (npos0.x - opos0.x) * t + opos0.x;
			npos0.y = (npos0.y - opos0.y) * t + opos0.y;
			npos0.z = (npos0.z - opos0.z) * t + opos0.z;
			npos1.x = (npos1.x - opos1.x) * t + opos1.x;
			npos1.y = (npos1.y - opos1.y) * t + opos1.y;
			npos1.z = (npos1.z - opos1.z) * t + opos1.z;
			
			return true;
		}
		
		
		/// <summary>
		/// 衝突判定計算
		/// </summary>
		public static bool ColiCore(Vector3 opos0, Vector3 npos0, float ra0 , Vector3 opos1, Vector3 npos1, float ra1)
		{
			// Swept sphere test on the same quadratic as ColiCorePush, moving nothing: true if the
			// spheres come within the sum of radii at any point between the old and new positions.
			float r;
			
			float ox = opos0.x - opos1.x;
			float oy = opos0.y - opos1.y;
			float oz = opos0.z - opos1.z;
			float dx = npos0.x - npos1.x - ox;
			float dy = npos0.y - npos1.y - oy;
			float dz = npos0.z - npos1.z - oz;
			
			float a = dx * dx + dy * dy + dz * dz;
			if (a == 0)
			{
				return false;
			}
			
			r = ra0 + ra1;
			
			float b = ox * dx + oy * dy + oz * dz;
			float c = ox * ox + oy * oy + oz * oz - r * r;
			float d = b * b - a * c;
			if (d < 0)
			{
				return false;
			}
			
			if (c <= 0)
			{
				return true;
			}
			
			// a + 2b + c is the squared end offset minus r squared, so a non-positive value means
			// they overlap after the move.
			if (a + b + b + c <= 0)
			{
				return true;
			}
			
			if (b >= 0)
			{
				return false;
			}
			
			// -b / a is the fraction of the move where they come closest; at 1 or beyond, the
			// closest point is the end, already found not to overlap.
			if (-b >= a)
			{
				return false;
			}
			
			return true;
		}
		
		public static bool JudgeCollision(Vector3 opos0, Vector3 npos0, float ra0 , Vector3 opos1, Vector3 npos1, float ra1)
		{
			bool ret = false;
			
			if (true == Telrorex.Util.ColiCore(opos0, npos0, ra0, opos1, npos1, ra1)) {
				ret = true;
			}
			
			//移動し終わった位置でも判定を行う
			float r = ra0 + ra1;
			// ColiCore reports no hit when the spheres do not move relative to each other, so the
			// end positions are checked directly too; that catches spheres that stay overlapped
			// while moving together.
			if (r * r > (npos0 - npos1).sqrMagnitude) {
				ret = true;
			}
			
			return ret;
		}
		
		public static ushort Radian2Angle(float in_radian)
		{
			// Scales by c_radian2anglefactor and truncates into a ushort; for example 1 radian
			// gives 10430.
			return (ushort)(in_radian * Telrorex.Util.c_radian2anglefactor);
		}

		public static ushort dir2angle(Vector2 in_dir)
		{
			ushort angle;

			// Non-negative y uses the Atan2 angle directly. For negative y the direction is
			// flipped into the upper half, for example (0, -1) to (0, 1), and 32768 is added,
			// which stays within ushort.
			if(0 <= in_dir.y){
				// 0 ～ π
				angle = Radian2Angle(Mathf.Atan2(in_dir.y, in_dir.x));
			}else{
				// -π ～ 0
				angle = Radian2Angle(Mathf.Atan2(-in_dir.y, -in_dir.x));
				angle += (int)short.MaxValue + 1;
			}

			return angle;
		}

		public static void SetFadeImmediate(Color in_color)
		{
			// Starts a fade with in_color and zero as its second argument only while the current
			// fade colour's alpha is 0; a fade already showing is left alone.
			if(0.0f == Framework.Fade.GetColor().a){
				Framework.Fade.Start(in_color, 0.0f);
			}
		}


		public static VALUE GetDictValue<KEY, VALUE>(Dictionary<KEY, VALUE> in_dict, KEY in_key, VALUE in_default)
		{
			VALUE value;
			if(!in_dict.TryGetValue(in_key, out value)){
				value = in_default;
			}

			return value;
		}

		public static void PlayConfigSE(Framework.UiConfig.eSE in_se)
		{
			var data_se = Framework.UiConfig.SE;
			// Looks up the sound name for in_se in the UI config table; a null or empty name plays
			// nothing.
			string se_name = data_se[in_se];

			if(!string.IsNullOrEmpty(se_name)){
				Framework.SeManagerBase.Play(se_name);
			}
		}

		/// <summary>
		/// Re-encodes in_str as UTF-8 and walks the bytes with j and the chars with i in step. Each
		/// character taking up to three bytes is kept, and each longer one becomes a single
		/// in_replace. Example: "a" followed by an emoji encodes as 1 + 4 bytes and returns "a?".
		/// </summary>
		public static string purify_UTF8_3byte_over_characters(string in_str, char in_replace = '?')
		{
			string sRet = string.Empty;
			byte[] bytes = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(in_str);
			int i = 0;
			int j = 0;
			int iCharSize=0;
			for (; j < bytes.Length; i++)
			{
				// The lead byte's range gives the byte length of the character's encoding.
				if (bytes[j] <= 0x7F)
				{
					iCharSize = 1;
				}
				else if (0xC2 <= bytes[j] && bytes[j] <= 0xDF)
				{
					iCharSize = 2;
				}
				else if (0xE0 <= bytes[j] && bytes[j] <= 0xEF)
				{
					iCharSize = 3;
				}
				else if (0xF0 <= bytes[j] && bytes[j] <= 0xF7)
				{
					iCharSize = 4;
				}
				else if (0xF8 <= bytes[j] && bytes[j] <= 0xFB)
				{
					iCharSize = 5;
				}
				else
				{
					iCharSize = 6;
				}
				if(3 >= iCharSize){
					sRet += in_str[i];
				}else{
					sRet += in_replace;
					// A four-byte character is a surrogate pair in the string, so i skips the low
					// half to stay aligned with j.
					if(char.IsHighSurrogate(in_str[i])) i++;
				}
				j += iCharSize;
			}
 
			return sRet;
		}

		public static void Pause()
		{
			// Pauses the game and sound effects together; Unpause resumes both in the same order.
			Framework.PauseManager.Pause();
			Framework.SeManagerBase.Pause();
		}

		public static void Unpause()
		{
			Framework.PauseManager.Unpause();
			Framework.SeManagerBase.Unpause();
		}

		public static string getSystemLanguage()
		{
			// Returns Java's default Locale string, in language_COUNTRY form such as en_US; this
			// and the other AndroidJavaClass calls work only in an Android player.
			AndroidJavaClass locClass = new AndroidJavaClass("java.util.Locale");
			AndroidJavaObject locObj = locClass.CallStatic<AndroidJavaObject>("getDefault");

			string ret = locObj.Call<string>("toString");
			
			return ret;
		}
		
	    public static string getCountryCode()  {
			string ret = "US";
			AndroidJavaClass jc = new AndroidJavaClass("com.dorbetor.sgn.appmodulekit.troisapp.MainActivity");
			ret = jc.CallStatic<string>("getCountryCode");

			return ret;
	    }

		public static string[] getPNCategories() {
			var lang = Framework.LocalizationManager.GetLanguageCode();
			return new string[]{ lang };
		}

		public static void registerPushNotification(string id, string[] categories) {
			AndroidJavaClass jc = new AndroidJavaClass("net.caldeza.testapp.PushApplication");
			// Unlike unregisterPushNotification, failures here are not caught.
			jc.CallStatic("register", id, categories);
		}

		public static void unregisterPushNotification() {
			try{
				AndroidJavaClass jc = new AndroidJavaClass("net.caldeza.testapp.PushApplication");
				jc.CallStatic("unregister");
			}catch(Exception e){
				// Failures are logged and swallowed, so the caller continues.
				UnityEngine.Debug.Log(e.StackTrace);
			}
		}

		public static bool isWeakDevice() {
			// systemMemorySize is in megabytes, so devices reporting 1100 MB or less count as
			// weak.
			return SystemInfo.systemMemorySize <= 1100;
		}
		
		public static void shareText(string text) {
	    	AndroidJavaClass jc = new AndroidJavaClass("com.dorbetor.sgn.appmodulekit.troisapp.MainActivity");
			jc.CallStatic("shareText", text);
		}

		public static bool isPackageExisted(string packageName) {
			AndroidJavaClass jc = new AndroidJavaClass("com.dorbetor.sgn.appmodulekit.troisapp.MainActivity");
			return jc.CallStatic<bool>("isPackageExisted", packageName);
		}

		public static int currentAppStore() {
			// Always reports Google Play.
			return (int)Network.GameDef.eAPP_STORE.GOOGLE_PLAY;
		}

	    /// <summary>
	    /// 抽選結果を再登場させない乱数
	    /// </summary>
	    [System.Serializable]
	    public class no_reappearance_random_t<T>
	    {
	        /// <summary>
	        /// Draw pool: the first m_maxIndex slots hold values not yet drawn in the current
	        /// cycle, and the rest hold the drawn ones.
	        /// </summary>
	        public T[] m_valueArray = null;
	        /// <summary>
	        /// Zero means the cycle is finished or not started, and the next draw refills it to the
	        /// full length.
	        /// </summary>
	        private int m_maxIndex = 0;

	        public no_reappearance_random_t()
	        {
	        }

	        public no_reappearance_random_t(T[] in_array)
	        {
	            initialize(in_array);
	        }
	        public no_reappearance_random_t(List<T> in_list)
	        {
	            initialize(in_list);
	        }
	        public no_reappearance_random_t(T[] in_array, int in_count)
	        {
	            initialize(in_array, in_count);
	        }
	        public no_reappearance_random_t(List<T> in_list, int in_count)
	        {
	            initialize(in_list, in_count);
	        }

	        /// <summary>
	        /// 初期化
	        /// </summary>
	        public void initialize(T[] in_array)
	        {
	            // A null or empty array leaves the previous pool in place.
	            Util.CopyArray<T>(ref m_valueArray, in_array);
	            m_maxIndex = 0;
	        }
	        public void initialize(List<T> in_list)
	        {
	            m_valueArray = in_list.ToArray();
	            m_maxIndex = 0;
	        }
	        public void initialize(T[] in_array, int in_count)
	        {
	            List<T> list = new List<T>();
	            // Each value appears in_count times per cycle; a count of 0 gives an empty pool.
	            for (int i = 0; i < in_count; ++i)
	            {
	                list.AddRange(in_array);
	            }
	            m_valueArray = list.ToArray();
	            m_maxIndex = 0;
	        }
	        public void initialize(List<T> in_list, int in_count)
	        {
	            List<T> list = new List<T>();
	            for (int i = 0; i < in_count; ++i)
	            {
	                list.AddRange(in_list);
	            }
	            m_valueArray = list.ToArray();
	            m_maxIndex = 0;
	        }

			/// <summary>
			/// リロール
			/// </summary>
			public void reset()
			{
				m_maxIndex = 0;
			}

	        /// <summary>
	        /// 値を取得
	        /// </summary>
	        public T value
	        {
	            get
	            {
	                if (m_maxIndex == 0) m_maxIndex = m_valueArray.Length;
	                // Example with [A, B, C]: picking index 0 returns A, drops the count to 2 and
	                // swaps A into slot 2, giving [C, B, A]; the next draw chooses only between C
	                // and B.
	                int index = UnityEngine.Random.Range(0, m_maxIndex);
	                T value = m_valueArray[index];

	                --m_maxIndex;
	                // When the last value of a cycle is drawn no swap is needed; the next read
	                // starts a new cycle, so that value can come up again at once.
	                if (m_maxIndex > 0)
	                {
	                    // 途中
	                    Util.Swap<T>(ref m_valueArray[index], ref m_valueArray[m_maxIndex]);
	                }

	                return value;
	            }
	        }

	        public int maxIndex {
	            get { return m_maxIndex; }
	        }
	    }

		/// <summary>
		/// 抽選結果を再登場させない乱数（その２）
		/// </summary>
		[System.Serializable]
		public class no_reappearance_random_ver2_t<T>
		{
			/// <summary>
			/// Pool in the same layout as no_reappearance_random_t, but cycles chain so that the
			/// last value of one cycle is never the first of the next.
			/// </summary>
			private T[] m_valueArray = null; // 最大要素数で初期化
			private int m_maxIndex = 0;
			/// <summary>
			/// True for the first draw of a new cycle, while the previous cycle's last value is
			/// parked in the final slot.
			/// </summary>
			private bool m_isLoopNow = false;

			public no_reappearance_random_ver2_t()
			{
			}
			
			public no_reappearance_random_ver2_t(T[] in_array)
			{
				initialize(in_array);
			}
			public no_reappearance_random_ver2_t(List<T> in_list)
			{
				initialize(in_list);
			}
			public no_reappearance_random_ver2_t(T[] in_array, int in_count)
			{
				initialize(in_array, in_count);
			}
			public no_reappearance_random_ver2_t(List<T> in_list, int in_count)
			{
				initialize(in_list, in_count);
			}

			public void initialize(T[] in_array)
			{
				Util.CopyArray<T>(ref m_valueArray, in_array);
				reset();
			}
			
			public void initialize(List<T> in_list)
			{
				m_valueArray = in_list.ToArray();
				reset();
			}
			
			public void initialize(T[] in_array, int in_count)
			{
				List<T> list = new List<T>();
				for (int i = 0; i < in_count; ++i)
				{
					list.AddRange(in_array);
				}
				m_valueArray = list.ToArray();
				reset();
			}
			
			public void initialize(List<T> in_list, int in_count)
			{
				List<T> list = new List<T>();
				for (int i = 0; i < in_count; ++i)
				{
					list.AddRange(in_list);
				}
				m_valueArray = list.ToArray();
				reset();
			}
			
			public void reset()
			{
				m_maxIndex = m_valueArray.Length;
				m_isLoopNow = false;
			}
			
			public T value {
				get
				{
					int index = UnityEngine.Random.Range(0, m_maxIndex);
					T value = m_valueArray[index];
					
					if (m_isLoopNow)
					{
						// Parks the new value in the final slot and returns the parked one to the
						// pool at index, so it can be drawn again from the second draw of this
						// cycle on.
						Util.Swap<T>(ref m_valueArray[index], ref m_valueArray[m_valueArray.Length-1]);
						m_isLoopNow = false;
					}
					else
					{
						--m_maxIndex;
						if (m_maxIndex > 0)
						{
							Util.Swap<T>(ref m_valueArray[index], ref m_valueArray[m_maxIndex]);
						}
						else
						{
							// End of a cycle: the value just drawn sits in slot 0, so moving it to
							// the final slot and drawing next from the first Length - 1 slots
							// keeps it from repeating. Example: [A, B, C] drawn as B, C, A ends as
							// [B, C, A], and the next draw picks B or C.
							Util.Swap<T>(ref m_valueArray[0], ref m_valueArray[m_valueArray.Length-1]);
							m_maxIndex = m_valueArray.Length - 1;
							m_isLoopNow = true;
						}
					}
					return value;
				}
			}
			
			public int maxIndex {
				get { return m_maxIndex; }
			}
		}

		/// <summary>
		/// ランダムアイテムクラス
		/// </summary>
		public class random_item_t<T>
		{
			/// <summary>
			/// 使用する値
			/// </summary>
			public T value;
			/// <summary>
			/// 重み
			/// </summary>
			public float weight;
		}

		/// <summary>
		/// ランダム値クラス
		/// </summary>
		public class random_value_t
		{
			public class element_t
			{
				public float probability;
			}

			public class generator_t<ELEMENT> where ELEMENT : element_t
			{
				public ELEMENT[] m_elements;

				/// <summary>
				/// Picks an index with a chance proportional to each element's probability; the
				/// values need not sum to 1. Example: 0.2, 0.5 and 0.3 with a draw of 0.6 passes
				/// 0.2, then hits at 0.7 and returns 1.
				/// </summary>
				protected int get_idx()
				{
					float probability_sum = 0f;

					foreach(var item in m_elements)
					{
						probability_sum += item.probability;
					}

					float random = UnityEngine.Random.Range(0f, probability_sum);

					float hit_range = 0f;
					int idx = 0;
					foreach(var item in m_elements)
					{
						hit_range += item.probability;
						if(random < hit_range)
						{
							return idx;
						}
						idx++;
					}

					// Reached when no range is hit, such as a draw equal to the full sum or all
					// probabilities at zero; this returns index 0, whereas RandomItem falls back
					// to its last item.
					return 0;
				}
			}

		}

		public class simple_random_value_t
		{
			public class element_t<VALUE> : random_value_t.element_t
			{
				public VALUE value;
			}

			/// <summary>
			/// Pairs get_idx with a value per element, so get_value returns the chosen element's
			/// value; m_elements must not be empty.
			/// </summary>
			public class generator_t<ELEMENT, VALUE> : random_value_t.generator_t<ELEMENT> where ELEMENT : simple_random_value_t.element_t<VALUE>
			{
				public VALUE get_value()
				{
					return m_elements[get_idx()].value;
				}
			}
		}

	    /// <summary>
	    /// キーと値
	    /// </summary>
	    [System.Serializable]
		public class KeyValue<KEY, VALUE>
		{
	        public KEY key;
	        public VALUE value;
	    }

	    /// <summary>
	    /// ベクトル２のシリアライザ
	    /// </summary>
	    [System.Serializable]
	    public struct Vector2Serializer
	    {
	        public float x;
	        public float y;

	        public Vector2 V2
	        {
	            get { return new Vector2(x, y); }
	            set
	            {
	                x = value.x;
	                y = value.y;
	            }
	        }
	    }
		
		/// <summary>
		/// フラグクラス
		/// </summary>
		[System.Serializable]
		public class Flag<T> where T : System.IConvertible
		{
			/// <summary>
			/// Packs 32 flags into each int and starts with one word.
			/// </summary>
			public int[] m_flagArray = new int[1];

			/// <summary>
			/// フラグを取得/設定する
			/// </summary>
			public bool this[T in_idx] {set{
					// in_idx is converted to an unsigned number, then split into word and bit; for
					// example flag 37 is bit 5 of word 1, mask 32.
					uint idx = in_idx.ToUInt32(null);
					int array_idx	= ((int)idx / 32);
					int	bit_idx		= ((int)idx % 32);
					int mask		= 1 << bit_idx;

					// 配列数の確認数を増やす確認
					int size = array_idx + 1;
					if(size > m_flagArray.Length)
					{
						// The array grows only to set a flag; clearing one beyond the array
						// changes nothing, as the getter already reads it as false.
						if (value)
						{
							System.Array.Resize(ref m_flagArray, size);
							m_flagArray[array_idx] |= mask;
						}
					}
					else
					{
						if(value)
						{
							m_flagArray[array_idx] |= mask;
						}
						else
						{
							m_flagArray[array_idx] &= ~mask;
						}
					}
					}
				get{uint idx = in_idx.ToUInt32(null);
					int array_idx	= ((int)idx / 32);
					int bit_idx		= ((int)idx % 32);
					int mask		= 1 << bit_idx;

					// Flags beyond the stored words read as false.
					if(array_idx < m_flagArray.Length)
					{
						return (m_flagArray[array_idx] & mask) != 0;
					}
					else
					{
						return false;
					}
					}
			}

			/// <summary>
			/// データを最低限減らす
			/// </summary>
			public void Optimize()
			{
				// データ最後尾から判定
				int end_zero = 0;
				// Counts trailing zero words but stops before index 0, so at least one word is
				// kept; [5, 0, 0] shrinks to [5] and [0] stays as is.
				for(int i = (m_flagArray.Length - 1); i > 0; --i)
				{
					if(m_flagArray[i] == 0)
					{
						end_zero++;
					}
					else
					{
						break;
					}
				}

				// データ数削減
				if(end_zero > 0)
				{
					System.Array.Resize(ref m_flagArray, m_flagArray.Length - end_zero);
				}
			}
		}
		
		
		/// <summary>
		/// 現在と過去の値を格納するクラス
		/// </summary>
		[System.Serializable]
		public class NowOld<T>
		{
			public T now;
			public T old;
		}
		
		/// <summary>
		/// プレハブとファイル名を持つ
		/// </summary>
		[System.Serializable]
		public class PrefabFile
		{
			public UnityEngine.GameObject m_prefab;
			public string m_file;

			/// <summary>
			/// Set only when LoadReq started a load; Initialize, Deinitialize and UnloadReq act
			/// only then, so a prefab assigned directly in m_prefab is never cleared by them.
			/// </summary>
			private string m_requestedFile = null;

			public void LoadReq(string in_rootPath = null)
			{
				// Loading is skipped when a prefab is already assigned or no file name is given.
				if(this.m_prefab == null && !string.IsNullOrEmpty(m_file))
				{
					m_requestedFile = get_filname(in_rootPath);
					Framework.AssetBundleManager.LoadStorageOrDownloadFile(m_requestedFile);
				}
			}

			public void UnloadReq()
			{
				// Only unloads what LoadReq requested.
				if(!string.IsNullOrEmpty(m_requestedFile))
				{
					Framework.AssetBundleManager.UnloadFile(m_requestedFile);
					m_requestedFile = null;
					m_prefab = null;
				}
			}

			public void Initialize(string in_rootPath = null)
			{
				if(!string.IsNullOrEmpty(m_requestedFile)){
					m_prefab = Framework.ResourceLoader.Load<UnityEngine.GameObject>(m_requestedFile);
				}
			}

			public void Deinitialize()
			{
				// Drops only the loaded reference; the file stays requested until UnloadReq.
				if(!string.IsNullOrEmpty(m_requestedFile)){
					m_prefab = null;
				}
			}

			private string get_filname(string in_rootPath)
			{
				string fn;
				if(string.IsNullOrEmpty(in_rootPath)){
					fn = m_file;
				}else{
					// For example, root "ui" and file "popup" give "ui/popup"; a null or empty
					// root uses m_file alone.
					fn = (in_rootPath + "/" + m_file);
				}

				return fn;
			}
		}
    }
}
