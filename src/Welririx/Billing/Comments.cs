/*
 * Maps a comments record whose Text column holds the comment body.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A comments text.</summary>
    public class Comments : BusinessComponent, IComments
    {
        public string Text { get { return Get<string>(); } set { Set(value); } }
    }
}
