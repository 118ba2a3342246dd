/*
 * Sets up the application object: the constructor hooks the unhandled-exception handler, loads the
 * XAML, creates the root PhoneApplicationFrame and, under a debugger, turns on the frame-rate
 * counter and disables idle detection. The frame exists at once but becomes the RootVisual only
 * when its first Navigated event fires, after which that handler unhooks itself. The launch,
 * activate, deactivate and close lifecycle handlers are empty, and the failure handlers act only
 * when a debugger is attached.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace HouseholdBook
{
    public partial class App : Application
    {
        /// <summary>
        /// 簡単な電話アプリケーション フレームへのアクセスを提供します。
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// アプリケーション オブジェクトを初期化します。
        /// </summary>
        public App()
        {
            // 未処理の例外
            UnhandledException += Application_UnhandledException;

            // 標準の XAML 初期化
            InitializeComponent();

            // Silverlight の初期化
            InitializePhoneApplication();

            // デバッグ中はグラフィック プロファイリング情報を表示します。
            if (Debugger.IsAttached)
            {
                // デバッグ中は現在のフレーム レートカウンターを表示します。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // PhoneApplicationService.UserIdleDetectionMode プロパティを IdleDetectionMode.Disabled に設定することによって、
                // 画面がロックされないようにし、デバッガーに接続された状態で
                // 手動でユーザー操作をエミュレートして、アプリケーション操作を続行します。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        /// <summary>
        /// Left empty, like the Activated, Deactivated and Closing handlers below, so no state is
        /// saved or restored across the app's lifecycle here.
        /// </summary>
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {

        }

        // ナビゲーションに失敗します。
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            // Without an attached debugger the failed navigation is not acted on here.
            if (Debugger.IsAttached)
            {
                // ナビゲーションが失敗しました。ナビゲーションを中断するには、ブレークにします。
                Debugger.Break();
            }
        }

        // 未処理の例外
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // アプリケーションがデバッガーで実行されている場合は、
            // 例外を報告し、実行を中断します。
            if (Debugger.IsAttached)
            {
                // 未処理の例外が有ることを示します。
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // 二度初期化しないようにします
        private bool phoneApplicationInitialized = false;

        /// <summary>
        /// Called once from the constructor; it only creates and wires the frame, leaving the
        /// switch of the visible root to CompleteInitializePhoneApplication.
        /// </summary>
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // フレームはここに作成しますが、 RootVisual にはまだ設定しないでください.
            // スプラッシュ スクリーンがアクティブな間は、アプリケーションはレンダリングしません。
            RootFrame = new PhoneApplicationFrame();
            // The first completed navigation is what puts the frame on screen, so the first page
            // is already loaded when it replaces the splash screen.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // ナビゲーション エラーを処理します
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 他の初期化のためにフラグを設定します。
            phoneApplicationInitialized = true;
        }

        /// <summary>
        /// Runs for the first Navigated event only, because it removes itself; later navigations
        /// leave RootVisual untouched.
        /// </summary>
        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // RootFrame が既にロードしているのならば
            if (RootVisual != RootFrame)
                // ここにルートのビジュアルを設定
                RootVisual = RootFrame;

            // ここでは、ハンドラを破棄して、次のナビゲーションのため未登録のままにしておきます。
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
