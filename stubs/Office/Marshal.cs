// Windows COMの代役: ProgramがSystem.Runtime.InteropServices.Marshalで呼ぶメンバーだけを持つ。
// Programと同じ名前空間にあるので、Programの Marshal.… の呼び出しはこちらに結び付く。
using System.IO;
using System.Runtime.InteropServices;

namespace xaCloseOffice
{
    public static class Marshal
    {
        // 起動中のオブジェクトがない(MK_E_UNAVAILABLE)
        private const int MK_E_UNAVAILABLE = unchecked((int)0x800401E3);

        // 起動中のアプリケーションを取得する。
        // ProgIDの名前のファイルがカレントディレクトリにある間、そのアプリケーションは起動中
        public static object GetActiveObject(string progID)
        {
            if (!File.Exists(progID))
                throw new COMException("Operation unavailable", MK_E_UNAVAILABLE);
            return new OfficeApplication(progID);
        }

        // 解放した後の参照カウントを返す
        public static int ReleaseComObject(object o)
        {
            // Releases nothing and gives 0; the real call decrements the wrapper's count and
            // returns what remains.
            return 0;
        }

        public static int FinalReleaseComObject(object o)
        {
            return 0;
        }
    }
}
