/*
 * Holds one extended hit position for judge; an entry with flag false ends the list being scanned.
 */
namespace drarira.bounding
{
    /**
     * まとめて当たり判定の設定ができるもの
     */
    public class BoundingPos {
        public bool flag;
        public int x;
        public int y;
    }
}
