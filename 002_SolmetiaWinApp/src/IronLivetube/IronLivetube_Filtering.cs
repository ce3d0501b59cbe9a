/*
 * FilteringRule holds the settings of one filtering rule: the rule text, whether it is a regular
 * expression, automatic ban and unban with a delay count, whether a user added it, and what it
 * matches against. FilteringHelper.NotifyCommand takes a sequence of comments and passes each one
 * to the single-comment overload.
 */
using System;
using System.Collections.Generic;

namespace Solmetia.WinApp.IronLivetube
{
    public class FilteringRule
    {
        public string Rule { get; set; }
        public bool IsUseRegularExpression { get; set; }
        public bool IsEnableAutoBan { get; set; }
        public bool IsEnableAutoUnBan { get; set; }
        public int UnBanDelayCount { get; set; }
        public bool AddedByUser { get; set; }
        public MatchTarget FilteringTarget { get; set; }
    }
    
    public class FilteringHelper
    {
        /// <summary>
        /// 処理対象のコメントがフィルタリング条件にマッチした時に発生するイベントです。
        /// </summary>
        public event Action<object> OnMatchedFilteringCondition;

        public void NotifyCommand(IEnumerable<LivetubeCommentData> data)
        {
            // Calls the single-comment overload for each comment in the sequence, in order.
            data.ForEach(NotifyCommand);
        }

        public void NotifyCommand(LivetubeCommentData data)
        {
        }
    }
}
