/*
 * List helpers for GameElementData. Increase merges an amount into an entry with the same key and
 * type, or appends it. GetIndex finds the first entry by key.
 */
using System.Collections.Generic;

namespace TabTale
{
    public static class GameElementListExtensions
    {
        public static void Increase(this List<GameElementData> _this, GameElementData amount)
        {
            var index = _this.FirstIndex(element => element.key == amount.key && element.type == amount.type);
            // If a match exists, its value grows in place: an existing 5 plus an amount of 3
            // leaves 8. Otherwise the given object itself is appended.
            if (index == -1)
                _this.Add(amount);
            else
                _this[index].value += amount.value;
        }

        public static int GetIndex( this List<GameElementData> _this, GameElementData gameElementData )
        {
            // Unlike Increase, this matches on key alone and ignores type.
            return _this.FirstIndex(element => element.key == gameElementData.key);
        }

        public static int GetIndex( this List<GameElementData> _this, string key )
        {
            return _this.FirstIndex(element => element.key == key);
        }
    }
}
