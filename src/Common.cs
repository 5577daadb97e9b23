/*
 * Wraps Windows calls for two UAC-related needs: reading the elevation type of the current process
 * token and loading the shield stock icon. Each public method first checks for an NT-platform OS
 * with major version 6 or higher. On older systems it returns early, giving the default elevation
 * type or null. GetTokenElevationType passes a single 32-bit value through an unmanaged buffer
 * that it frees itself. GetShieldIcon fills a sequential struct, copies the resulting icon into a
 * managed Icon and destroys the shell's handle. The class keeps no state, so each call stands
 * alone.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Drawing;

namespace Ralvanex.Tools.Rest
{
    /// <summary>
    /// アクセストークンを使い、管理者権限の状態を取得する、管理者昇格UIのアイコンを取得する等を行うCommonクラス
    /// </summary>
    public class Common
    {
        #region advapi32.dll, shell32.dll のインポート
        /// <summary>
        /// 指定したトークンに関する情報を取得するWindowsAPI。
        /// </summary>
        /// <param name="TokenHandle">情報を取得する対象のトークン。</param>
        /// <param name="TokenInformationClass">取得するアクセス トークン情報の種類。</param>
        /// <param name="TokenInformation">取得したアクセス トークン情報を受け取る構造体へのポインタ。 </param>
        /// <param name="TokenInformationLength">TokenInformation が指すバッファのバイト サイズ。</param>
        /// <param name="ReturnLength">返された情報の長さを受け取る変数へのポインタ。</param>
        /// <returns>関数が成功したときは0以外が、失敗したときは0 を返す</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool GetTokenInformation(
                        IntPtr TokenHandle,
                        TOKEN_INFORMATION_CLASS TokenInformationClass,
                        IntPtr TokenInformation,
                        uint TokenInformationLength,
                        out uint ReturnLength);

        /// <summary>
        /// 指定したトークンに関する情報の種類。
        /// </summary>
        public enum TOKEN_INFORMATION_CLASS
        {
            /// <summary>
            /// Members count up from 1 in declaration order, so TokenElevationType has the value
            /// 18. The integer is passed straight to GetTokenInformation, so inserting or
            /// reordering members would request a different information class.
            /// </summary>
            TokenUser = 1,
            TokenGroups,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId,
            TokenGroupsAndPrivileges,
            TokenSessionReference,
            TokenSandBoxInert,
            TokenAuditPolicy,
            TokenOrigin,
            TokenElevationType, // 昇格の種類。
            TokenLinkedToken,
            TokenElevation,
            TokenHasRestrictions,
            TokenAccessInformation,
            TokenVirtualizationAllowed,
            TokenVirtualizationEnabled,
            TokenIntegrityLevel,
            TokenUIAccess,
            TokenMandatoryPolicy,
            TokenLogonSid,
            MaxTokenInfoClass  // MaxTokenInfoClass should always be the last enum
        }

        /// <summary>
        /// アセンブリの昇格の種類。
        /// </summary>
        public enum TOKEN_ELEVATION_TYPE
        {
            /// <summary>
            /// Values start at 1 and are read back as a raw Int32 from the token buffer, so they
            /// must stay in this order. A number outside 1 to 3 still casts without error.
            /// </summary>
            TokenElevationTypeDefault = 1,  // ユーザはUACが無効になっているか管理者権限を持っていないため、昇格をもたない。 
            TokenElevationTypeFull,         // UAC有効状態で、管理者は昇格されている。 
            TokenElevationTypeLimited,      // UAC有効状態で、管理者が昇格されていない。
        }


        #region shell32.dll のインポート用 構造体、列挙型、WindowsAPI

        /// <summary>
        /// SHGetStockIconInfo関数のパラメータで使用するアイコン情報を受け取る構造体。
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct SHSTOCKICONINFO
        {
            /// <summary>
            /// cbSize must hold Marshal.SizeOf of this struct before the call, which GetShieldIcon
            /// sets. The Unicode char set and the inline 260-character szPath both count toward
            /// that size.
            /// </summary>
            public uint cbSize;                             // 構造体のサイズ。 
            public IntPtr hIcon;                            // アイコンのハンドル 。 
            public int iSysIconIndex;                       // システムアイコンインデックス。 
            public int iIcon;                               // シェルのアイコンインデックス。 
            /// <summary>
            /// ByValTStr embeds a fixed buffer of MAX_PATH characters inside the struct rather than
            /// a pointer, which is why the size must be a constant.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szPath;                           // アイコンの場所。 
        }

        /// <summary>
        /// 盾のストックアイコンのシステムアイコンインデックス。
        /// </summary>
        private const uint SIID_SHIELD = 77;

        /// <summary>
        /// パスを表す最大文字数。
        /// </summary>
        private const int MAX_PATH = 260;

        /// <summary>
        /// アイコンのハンドルを取得するshell32.dllの定数。
        /// </summary>
        private const uint SHGSI_ICON = 0x000000100;

        /// <summary>
        /// 常に大きいサイズのアイコンを返すshell32.dllの定数。
        /// </summary>
        private const uint SHGSI_LARGEICON = 0x000000000;

        /// <summary>
        /// 常に小さいサイズのアイコンを返すshell32.dllの定数。
        /// </summary>
        private const uint SHGSI_SMALLICON = 0x000000001;

        /// <summary>
        /// ストックアイコンの情報を取得するWindowsAPI。
        /// </summary>
        /// <param name="siid">取得するアイコンのシステムアイコン インデックス。</param>
        /// <param name="uFlags">取得するアイコン情報を指定するフラグ。</param>
        /// <param name="sii">取得したアイコン情報を受け取る変数へのポインタ。</param>
        /// <returns>成功時は S_OK、失敗時は COM で定義されたエラーコードを返す。</returns>
        [DllImport("shell32.dll")]
        private static extern int SHGetStockIconInfo(
                                    uint siid,
                                    uint uFlags,
                                    ref SHSTOCKICONINFO sii);

        /// <summary>
        /// アイコンを破棄するWindowsAPI。
        /// </summary>
        /// <param name="hIcon">破棄するアイコンのハンドル。</param>
        /// <returns>成功したときは0以外、失敗したときは0を返す。</returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion // shell32.dll のインポート用 構造体、列挙型、WindowsAPI

        #endregion // advapi32.dll, shell32.dll のインポート

        #region 公開メソッド

        /// <summary>
        /// アクセストークンの昇格の種類を取得する。
        /// </summary>
        /// <returns>アセンブリの昇格の種類。</returns>
        public static TOKEN_ELEVATION_TYPE GetTokenElevationType()
        {
            // Default is the answer both on pre-Vista systems and when the API call fails, so to a
            // caller a failed call looks the same as a genuine Default result.
            TOKEN_ELEVATION_TYPE tokenElevationType = TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;

            // Windows Vista以降の場合のみ、WindowsAPI呼び出し可能ですよ。
            if (Environment.OSVersion.Platform != PlatformID.Win32NT ||
                Environment.OSVersion.Version.Major < 6)
            {
                return tokenElevationType;
            }

            uint returnLength = 0;
            // The buffer is sized for one int because elevation-type data is a single 32-bit value
            // (Marshal.SizeOf(int) is 4).
            uint elevationTypeLength = (uint)Marshal.SizeOf(typeof(int));
            // Memory from AllocHGlobal is not garbage-collected, hence the try/finally that frees
            // it even if the call or the read throws.
            IntPtr elevationTypePtr = Marshal.AllocHGlobal((int)elevationTypeLength);
            try
            {
                // The call returns false on failure, and SetLastError is enabled, so
                // Marshal.GetLastWin32Error would hold the reason. The buffer is read only when
                // the call succeeds.
                if (GetTokenInformation(
                        WindowsIdentity.GetCurrent().Token,
                        TOKEN_INFORMATION_CLASS.TokenElevationType,
                        elevationTypePtr,
                        elevationTypeLength,
                        out returnLength))
                {
                    // Reads the 4 bytes the API wrote and casts them to the enum; for example, 3
                    // becomes TokenElevationTypeLimited.
                    tokenElevationType = (TOKEN_ELEVATION_TYPE)Marshal.ReadInt32(elevationTypePtr);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(elevationTypePtr);
            }
            return tokenElevationType;
        }

        /// <summary>
        /// ストックアイコンのうち、管理者権限が必要であることを表す、盾アイコンを取得する。
        /// </summary>
        /// <param name="smallSize">小さいサイズの場合は true、大きいサイズの場合は false。</param>
        /// <returns>盾アイコン、取得に失敗した場合は null。</returns>
        public static Icon GetShieldIcon(bool smallSize)
        {
            // Windows Vista以降の場合のみ、WindowsAPI呼び出し可能ですよ。
            if (Environment.OSVersion.Platform != PlatformID.Win32NT ||
                Environment.OSVersion.Version.Major < 6)
            {
                // Only older systems get null. A failing shell call further down throws instead.
                return null;
            }

            // アイコンを取得してIconオブジェクト作成。
            SHSTOCKICONINFO icInfo = new SHSTOCKICONINFO();
            // Must be set before SHGetStockIconInfo, which uses it to check the struct layout it
            // receives.
            icInfo.cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO));
            // SHGSI_LARGEICON is zero, so only the small bit changes the flags: small gives 0x100
            // | 0x001 = 0x101, and large gives 0x100.
            int hr = SHGetStockIconInfo(SIID_SHIELD, SHGSI_ICON | (smallSize ? SHGSI_SMALLICON : SHGSI_LARGEICON), ref icInfo);
            if (hr != 0)
            {
                // ThrowExceptionForHR turns a failing HRESULT into a managed exception, so on this
                // path the method throws rather than returning null.
                Marshal.ThrowExceptionForHR(hr);
            }

            // Icon.FromHandle does not own the shell's handle, so a copy that owns its own handle
            // is returned and the shell's handle is destroyed.
            Icon icon = (Icon)Icon.FromHandle(icInfo.hIcon).Clone();
            DestroyIcon(icInfo.hIcon);
            return icon;
        }

        #endregion // 公開メソッド
    }
}
