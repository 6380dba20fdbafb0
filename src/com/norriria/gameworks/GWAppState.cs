/*
 * Runs every bound action once each time the app regains focus after losing it; a focus gain with
 * no loss before it runs nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.norriria.gameworks
{
    /// <summary>
    /// 应用的前后台状态：应用重新获得焦点时调用绑定的方法
    /// </summary>
    public class GWAppState : SingletonMono<GWAppState>
    {
        private Dictionary<string, Action> onGameIsFocused = new Dictionary<string, Action>();
        private bool hasLostFocus = false;

        public void Initialize()
        {
            hasLostFocus = false;
        }

        /// <summary>
        /// 同一个name只保留最后绑定的方法
        /// </summary>
        public void BindEvent_OnGameIsFocused(Action action, string name)
        {
            onGameIsFocused[name] = action;
        }

        void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                hasLostFocus = true;
                return;
            }
            if (!hasLostFocus)
            {
                return;
            }
            hasLostFocus = false;
            // The loop runs over a copy of the actions, so an action that binds under a new name
            // during the loop does not break enumeration; the newly bound action first runs on the
            // next regain.
            foreach (Action action in onGameIsFocused.Values.ToList())
            {
                action();
            }
        }
    }
}
