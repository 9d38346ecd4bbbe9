// Stand-in for the SDK packages TapTap.Common, GameBrick.UI, MyTools and Framework: src/ imports
// them and uses one member of theirs: GameScene calls Contains on a string[] without System.Linq,
// so the tools namespace carries that array extension; the others are declared empty.
using System;

namespace TapTap.Common { }
namespace GameBrick.UI { }
namespace Framework { }

namespace MyTools
{
    public static class ArrayExtensions
    {
        public static bool Contains<T>(this T[] array, T value) => Array.IndexOf(array, value) >= 0;
    }
}
