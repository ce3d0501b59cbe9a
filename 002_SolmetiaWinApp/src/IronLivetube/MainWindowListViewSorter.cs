/*
 * Orders ListView rows by the text in one sub-item column, as an IComparer over ListViewItem
 * objects. The Column setter and Compare share the column index and the sort direction: assigning
 * the current column again flips Ascending and Descending, while a new column keeps the current
 * direction. Compare chooses a number, text or stamp comparison by column index, puts empty cells
 * first, then applies the direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube
{
  public class MainWindowListViewSorter : IComparer
  {
    private int _Column;
    private SortOrder _Order;
    public int Column
    {
      get{
        return this._Column;
      }
      set{
        // Setting the column it already holds flips the direction; for example, Column 2 under
        // Ascending set to 2 again becomes Descending, and None stays None.
        if(this._Column == value){
          if(this._Order == SortOrder.Ascending){
            this._Order = SortOrder.Descending;
          } else if(this._Order == SortOrder.Descending){
            this._Order = SortOrder.Ascending;
          }
        }
        this._Column = value;
      }
    }
    public SortOrder Order
    {
      get{
        return this._Order;
      }
      set{
        this._Order = value;
      }
    }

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
      int result = 0;

      ListViewItem listViewX = x as ListViewItem, listViewY = y as ListViewItem;

      
      switch(this.Column){
        case(0)://放送開始 number
          // Empty cells sort before filled ones; filled cells are read with int.Parse, so "10"
          // follows "9", where a text comparison would put it first.
          if(listViewX.SubItems[0].Text == ""){
            if(listViewY.SubItems[0].Text == ""){
              result = 0;
            } else {
              result = -1;
            }
          } else {
            if(listViewY.SubItems[0].Text == ""){
              result =  1;
            } else {
              result = int.Parse(listViewX.SubItems[this._Column].Text).CompareTo(int.Parse(listViewY.SubItems[this._Column].Text));
            }
          }
          break;
        case(1)://!! unsupported
          // Column 1 has no comparison, so every pair counts as equal here.
          result = 0;
          break;
        case(2)://title String
        case(3)://name  String
        case(5)://id    String
        case(6)://path  String
          if(listViewX.SubItems[this._Column].Text == ""){
            if(listViewY.SubItems[this._Column].Text == ""){
              result = 0;
            } else {
              result = -1;
            }
          } else {
            if(listViewY.SubItems[this._Column].Text == ""){
              result =  1;
            } else {
              // String.Compare follows the current culture's rules rather than raw character
              // codes.
              result = String.Compare(listViewX.SubItems[this._Column].Text, listViewY.SubItems[this._Column].Text);
            }
          }
          break;
        case(4)://日時  DateTime
          // The stamp has no year, so both values take the current year; "3/5 9:7:2" parses with
          // or without leading zeros. Empty cells compare lower, as in the other columns.
          if(listViewX.SubItems[4].Text == "" || listViewY.SubItems[4].Text == ""){
            // False orders below true, so an empty X against a filled Y gives -1, and two empty
            // cells give 0.
            result = (listViewX.SubItems[4].Text != "").CompareTo(listViewY.SubItems[4].Text != "");
          } else {
            result = DateTime.Compare(DateTime.ParseExact(listViewX.SubItems[4].Text, "M/d H:m:s", null), DateTime.ParseExact(listViewY.SubItems[4].Text, "M/d H:m:s", null));
          }
          break;
      }
      // Direction is applied after the column result: Descending turns -1 into 1, and None makes
      // every pair equal.
      if(this._Order == SortOrder.Descending){
        result = - result;
      }
      else if(this._Order == SortOrder.None){
        result = 0;
      }
      return result;
    }
  }
}
