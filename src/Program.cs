/*
 * Closes any running Word, Excel, PowerPoint and Outlook instances without saving their open
 * documents. Each closer attaches to the live instance through Marshal.GetActiveObject, calls
 * Quit, releases the COM reference and then forces garbage collection. Main runs the closers in a
 * fixed order and then ends the process. The closers share no state, and each one swallows its own
 * exceptions, so an application that is not running is skipped and does not stop the next one.
 */
using System;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace xaCloseOffice
{
    class Program
    {
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        /// <summary>
        /// The order is Word, Excel, PowerPoint, then Outlook, and each call finishes before the
        /// next starts. The exit code is always 0, even when a closer caught an exception.
        /// </summary>
        static void Main(string[] args)
        {
            CloseWord();
            CloseExcel();
            ClosePowerpoint();
            CloseOutlook();

            Environment.Exit(0);
        }

        static void CloseOutlook()
        {
            // GetActiveObject throws when no instance is registered, so the empty catch below
            // turns "not running" into a silent no-op.
            try
            {
                // Outlookアプリケーションの取得
                Outlook.Application appOutlook =
                    (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
                if (appOutlook != null)
                {
                    // Outlookを終了
                    appOutlook.Quit();
                    // ReleaseComObject decrements the runtime callable wrapper's count, so the
                    // process no longer holds the Outlook COM object after Quit.
                    Marshal.ReleaseComObject(appOutlook);
                    appOutlook = null;
                }

                // プロセス単位で使用したOfficeアプリケーションを
                // ガベージコレクションするため、解放しておく
                if (appOutlook != null)
                    Marshal.ReleaseComObject(appOutlook);
                appOutlook = null;

                // 解放したOfficeアプリケーションのオブジェクトをGCする
                GC.Collect();
                // Collecting twice with a finalizer wait in between lets wrappers that are freed
                // by finalizers in the first pass be reclaimed in the second.
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception)
            {
                // Outlookアプリケーションの起動に失敗した場合
                // 後処理がないので何もしない
            }
        }


        /// <summary>
        /// Quits Word while discarding unsaved changes, then releases the reference and collects,
        /// using the same pattern as CloseOutlook.
        /// </summary>
        static void CloseWord()
        {
            try
            {
                // Wordアプリケーションの取得
                Word.Application appWord =
                    (Word.Application)Marshal.GetActiveObject("Word.Application");
                if (appWord != null)
                {
                    // ドキュメントを保存せずWordを終了
                    object saveOption = false;
                    // saveOption is false, so open documents are not saved. Type.Missing leaves
                    // the other two optional Quit parameters at Word's defaults, and all three are
                    // boxed because the interop signature takes them by ref.
                    object originalFormat = Type.Missing;
                    object routeDocument = Type.Missing;
                    ((Word._Application)appWord).Quit(ref saveOption, ref originalFormat, ref routeDocument);
                    Marshal.ReleaseComObject(appWord);
                    appWord = null;
                }

                // プロセス単位で使用したOfficeアプリケーションを
                // ガベージコレクションするため、解放しておく
                if (appWord != null)
                    Marshal.ReleaseComObject(appWord);
                appWord = null;

                // 解放したOfficeアプリケーションのオブジェクトをGCする
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception)
            {
                // Wordアプリケーションの起動に失敗した場合
                // 後処理がないので何もしない
            }
        }


        static void CloseExcel()
        {
            try
            {
                // Excelアプリケーションの取得
                Excel.Application appExcel =
                    (Excel.Application)Marshal.GetActiveObject("Excel.Application");
                if (appExcel != null)
                {
                    // ブックを保存せずExcelを終了
                    if (appExcel.Workbooks.Count >= 0)
                    {
                        // Each workbook is closed with SaveChanges false, so edits are discarded.
                        // FinalReleaseComObject then drops every wrapper reference to that
                        // workbook, not just one.
                        foreach (Excel._Workbook wbTmp in appExcel.Workbooks)
                        {
                            wbTmp.Close(false, null, null);
                            Marshal.FinalReleaseComObject(wbTmp);
                        }
                    }
                    // The collection-level Close and release run after the per-workbook loop,
                    // before Excel itself is told to quit.
                    appExcel.Workbooks.Close();
                    Marshal.ReleaseComObject(appExcel.Workbooks);
                    appExcel.Quit();
                    Marshal.ReleaseComObject(appExcel);
                    appExcel = null;
                }

                // プロセス単位で使用したOfficeアプリケーションを
                // ガベージコレクションするため、解放しておく
                if (appExcel != null)
                    Marshal.ReleaseComObject(appExcel);
                appExcel = null;

                // 解放したOfficeアプリケーションのオブジェクトをGCする
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception)
            {
                // Excelアプリケーションの起動に失敗した場合
                // 後処理がないので何もしない
            }
        }


        static void ClosePowerpoint()
        {
            try
            {
                // Powerpointアプリケーションの取得
                PowerPoint.Application appPowerpoint =
                    (PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                // PowerPoint's Quit takes no save argument, so any handling of unsaved
                // presentations is left to PowerPoint itself.
                if (appPowerpoint != null)
                {
                    // Powerpointを終了
                    appPowerpoint.Quit();
                    Marshal.ReleaseComObject(appPowerpoint);
                    appPowerpoint = null;
                }

                // プロセス単位で使用したOfficeアプリケーションを
                // ガベージコレクションするため、解放しておく
                if (appPowerpoint != null)
                    Marshal.ReleaseComObject(appPowerpoint);
                appPowerpoint = null;

                // 解放したOfficeアプリケーションのオブジェクトをGCする
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception)
            {
                // Powerpointアプリケーションの起動に失敗した場合
                // 後処理がないので何もしない
            }
        }

    }
}
