/*
 * One friend row in the stamina request list. Start fills the name, last-access text, user id and
 * small cast icon from RefData, so RefData must be assigned before Start runs. The toggle handler
 * reports this cell and the toggle's new value through onCellChecked.
 */
using UnityEngine;
using Telrorex.Network;
using System;
using Framework;

namespace Telrorex
{
    public class HomeRequestStaminaCell : MonoBehaviour
    {
        /// <summary>
        /// Listeners receive the cell and the toggle state. HomeRequestStamina uses this to add or
        /// remove UserID.
        /// </summary>
        public delegate void OnCheckCell( HomeRequestStaminaCell requestStaminaCell ,bool cellChecked );
        public OnCheckCell onCellChecked;
        [SerializeField]
        private UILabel _name;
        [SerializeField]
        private UILabel _lastAccessTime;
        [SerializeField]
        private UISprite _icon;
        private FriendData _refData;
        /// <summary>
        /// Day and minute bounds for the last-access text. More than 3 days shows "more than 3",
        /// and anything up to 1 minute shows 1.
        /// </summary>
        private static int LARGEST_ACCESS_DAYS_DISPLAY = 3;
        private static int SMALLEST_ACCESS_MINUTES_DISPLAY = 1;
        private int _userID = -1;

        /// <summary>
        /// Takes milliseconds. 90000000 ms is 1 day and shows the days text with 1. 5400000 ms is 1
        /// hour 30 minutes and shows 1 hour. 60000 ms has Minutes 1, which is not above 1, so it
        /// shows 1 minute.
        /// </summary>
        public int LastAccessTime
        {
            set
            {
                TimeSpan accessTimeSpan = TimeSpan.FromMilliseconds(value);
                if (accessTimeSpan.Days > 0)
                {
                    if (accessTimeSpan.Days <= LARGEST_ACCESS_DAYS_DISPLAY)
                    {
                        _lastAccessTime.text = string.Format (Localization.Get ("STAMINA_LOGIN_DAYS_BEFORE"), accessTimeSpan.Days);
                    }else{
                        _lastAccessTime.text = string.Format (Localization.Get ("STAMINA_LOGIN_MORE_THAN_DAYS_BEFORE"), LARGEST_ACCESS_DAYS_DISPLAY);
                    }
                    
                }else if(accessTimeSpan.Hours > 0 ){
                    _lastAccessTime.text = string.Format (Localization.Get ("STAMINA_LOGIN_HOURS_BEFORE"), accessTimeSpan.Hours);
                }else if(accessTimeSpan.Minutes > SMALLEST_ACCESS_MINUTES_DISPLAY){
                    _lastAccessTime.text = string.Format (Localization.Get ("STAMINA_LOGIN_MINS_BEFORE"), accessTimeSpan.Minutes);
                }else{ 
                    _lastAccessTime.text = string.Format (Localization.Get ("STAMINA_LOGIN_MINS_BEFORE"), SMALLEST_ACCESS_MINUTES_DISPLAY);
                }
            }
        }

		public int UserID
		{
			get{ return _userID;}
			set{ _userID = value;}
		}

		public FriendData RefData
		{
			get{return _refData;}
			set{_refData = value;}
		}

		void Awake ()
		{
		}

		void Start ()
		{
			// Characters the font cannot draw are replaced with '?'.
			_name.text = FontUtil.ReplaceUndrawable(_name.trueTypeFont, RefData.name, '?');
			LastAccessTime = RefData.last_access;
			UserID = RefData.user_id;
            // Resolves the character to a sprite id, then to the small-icon atlas and sprite name
            // pair.
            var spriteId = CommonContainer.GetSpriteId(RefData.use_character_id);
            var iconData = CommonContainer.FindSmallIconSpriteData(spriteId);
            _icon.atlas = iconData.first;
            _icon.spriteName = iconData.second;
		}

		// Update is called once per frame
		void Update ()
		{
		}

		void OnDestroy ()
		{
		}

        /// <summary>
        /// UIToggle.current is the toggle that fired this callback, so this must be wired as that
        /// toggle's notification.
        /// </summary>
        public void OnCellToggled()
        {
            if (onCellChecked != null)
            {
                onCellChecked.Invoke(this, UIToggle.current.value);
            }
        }
    }
}
