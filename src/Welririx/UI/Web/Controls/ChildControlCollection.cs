using System.Linq;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The child controls of one kind of a control, as a list: one added here becomes
    /// the owner's child, and clearing the list removes them from the owner.</summary>
    public class ChildControlCollection<T> : System.Collections.ObjectModel.Collection<T> where T : Control
    {
        private readonly Control m_Owner;

        internal ChildControlCollection(Control owner) : base(owner.Controls.OfType<T>().ToList())
        {
            m_Owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            m_Owner.Controls.Add(item);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                m_Owner.Controls.Remove(item);
            base.ClearItems();
        }
    }
}
