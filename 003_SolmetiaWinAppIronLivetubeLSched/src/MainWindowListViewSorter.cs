/*
 * Orders ListView items by one column, choosing numeric, text or date comparison by column index.
 * Setting Column to the column already selected flips between ascending and descending, while
 * choosing a different column keeps the current order. Compare reads each item's subitem text.
 * Order then reverses the result or, for None, makes all items equal.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    // ソート
    public class MainWindowListViewSorter : IComparer
    {
        private int _Column;
        public int Column
        {
            get { return _Column; }
            set
            {
                // Example: with column 2 ascending, setting Column = 2 makes it descending, and
                // setting Column = 5 afterwards stays descending. SortOrder.None is never toggled.
                if (_Column == value)
                {
                    if (_Order == SortOrder.Ascending)
                    {
                        _Order = SortOrder.Descending;
                    }
                    else if (_Order == SortOrder.Descending)
                    {
                        _Order = SortOrder.Ascending;
                    }
                }
                _Column = value;
            }
        }
        private SortOrder _Order;
        public SortOrder Order { get { return _Order; } set { _Order = value; } }

        /// <summary>
        /// Both constructors set the fields directly, so construction never triggers the toggle in
        /// the Column setter.
        /// </summary>
        public MainWindowListViewSorter(int column, SortOrder order)
        {
            this._Column = column;
            this._Order = order;
        }
        public MainWindowListViewSorter()
        {
            this._Column = 0;
            this._Order = SortOrder.Ascending;
        }

        public int Compare(object x, object y)
        {
            int ret = 0;
            ListViewItem itemA = x as ListViewItem;
            ListViewItem itemB = y as ListViewItem;
            switch (Column)
            {
                case 2://視聴者数
                case 3://来場者数
                case 4://コメ数
                    // Empty text sorts before any number before the order is applied, so in
                    // descending order empty cells end up last.
                    if (itemA.SubItems[_Column].Text == "")
                    {
                        if (itemB.SubItems[_Column].Text == "")
                        {
                            ret = 0;
                        }
                        else
                        {
                            ret = -1;
                        }
                    }
                    else if (itemB.SubItems[_Column].Text == "")
                    {
                        ret = 1;
                    }
                    else
                    {
                        // Numbers compare by value: "9" sorts before "10", the reverse of plain
                        // text comparison.
                        ret = int.Parse(itemA.SubItems[_Column].Text).CompareTo(int.Parse(itemB.SubItems[_Column].Text));
                    }
                    break;
                case 0://タイトル
                case 1://チャンネル
                case 6://タグ
                    if (itemA.SubItems[_Column].Text == "")
                    {
                        if (itemB.SubItems[_Column].Text == "")
                        {
                            ret = 0;
                        }
                        else
                        {
                            ret = -1;
                        }
                    }
                    else if (itemB.SubItems[_Column].Text == "")
                    {
                        ret = 1;
                    }
                    else
                    {
                        // String.Compare with two arguments follows the current culture's ordering
                        // rules.
                        ret = String.Compare(itemA.SubItems[_Column].Text, itemB.SubItems[_Column].Text);
                    }
                    break;
                case 5://配信開始時刻
                    // There is no empty-text check here; both cells must parse as a date and time.
                    ret = DateTime.Compare(DateTime.Parse(itemA.SubItems[_Column].Text), DateTime.Parse(itemB.SubItems[_Column].Text));
                    break;
            }
            // Columns without a case leave ret at 0, so sorting by them never reorders items.
            if (_Order == SortOrder.Descending)
                ret *= -1;
            else if (_Order == SortOrder.None)
                ret = 0;
            return ret;
        }
    }
}
