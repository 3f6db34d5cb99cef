// Officeの相互運用アセンブリ(Microsoft.Office.Interop.Word、Excel、PowerPoint、Outlook)の代役。
// Programが呼ぶメンバーだけを持つ。
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Declares only Quit; the real Word interface has many more members.
    /// </summary>
    public interface _Application
    {
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Application : _Application
    {
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        void Close();
    }

    public interface _Workbook
    {
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Application
    {
        void Quit();
    }
}

namespace Microsoft.Office.Interop.Outlook
{
    public interface Application
    {
        void Quit();
    }
}
