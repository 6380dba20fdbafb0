/*
 * Creates the SDK's three persistent managers by reading each Instance, and pauses or resumes play
 * by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// SDK的系统入口
    /// </summary>
    public static class GameworksSystem
    {
        /// <summary>
        /// 创建SDK常驻的管理对象
        /// </summary>
        public static void InitAllSystem()
        {
            GameworksAdMgr adMgr = SingletonMono<GameworksAdMgr>.Instance;
            GWAppState appState = SingletonMono<GWAppState>.Instance;
            GameworksTrackerMgr trackerMgr = SingletonMono<GameworksTrackerMgr>.Instance;
            Debug.Log("[GameworksSystem] init " + adMgr.name + ", " + appState.name + ", " + trackerMgr.name);
        }

        /// <summary>
        /// 暂停或恢复游戏
        /// </summary>
        public static void SetGamePauseActive(bool pause)
        {
            // At timeScale 0, Time.deltaTime is 0 and Time.time stops. Sound's BGM fade-out then
            // makes no progress, and after one non-repeat tap ClickEvent ignores further ones
            // until play resumes.
            Time.timeScale = pause ? 0f : 1f;
        }
    }
}
