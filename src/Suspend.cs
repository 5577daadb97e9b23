using System.Windows.Forms;

namespace Ralvanex.Tools.Rest
{
    /// <summary>
    /// ウィンドウを表示せずにPCをスリープ状態にするクラス
    /// </summary>
    public class Suspend
    {
        /// <summary>
        /// すぐにスリープ状態にする。
        /// </summary>
        /// <param name="force">強制的にスリープする場合は true。</param>
        /// <returns>スリープして復帰した場合は true、失敗した場合は false。</returns>
        public static bool Sleep(bool force)
        {
            return Application.SetSuspendState(PowerState.Suspend, force, false);
        }
    }
}
