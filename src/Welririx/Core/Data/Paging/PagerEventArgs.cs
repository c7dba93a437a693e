using System;

namespace Welririx.Core.Data.Paging
{
    /// <summary>Says which collection has just loaded another page of rows.</summary>
    public class PagerEventArgs : EventArgs
    {
        public object Pager { get; private set; }

        public PagerEventArgs(object pager)
        {
            Pager = pager;
        }
    }
}
