using System;
using System.Collections.Generic;

namespace Welririx.Core.Business
{
    /// <summary>The components of an applet, each under an ID; kept with the applet's state.</summary>
    public class ComponentList : IEnumerable<object>
    {
        private readonly Dictionary<string, object> m_Components = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Adds a component under an ID, replacing one already there.</summary>
        public void Add(object component, string id)
        {
            m_Components[id] = component;
        }

        /// <summary>The component (or collection) of an ID, or null.</summary>
        public IComponent GetByID(string id)
        {
            object component;
            return id != null && m_Components.TryGetValue(id, out component) ? component as IComponent : null;
        }

        public IComponent GetById(string id)
        {
            return GetByID(id);
        }

        public int Count
        {
            get { return m_Components.Count; }
        }

        public IEnumerator<object> GetEnumerator()
        {
            return m_Components.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T GetById<T>(string id) where T : class
        {
            return GetByID(id) as T;
        }

        public IEnumerable<object> Components
        {
            get { return m_Components.Values; }
        }
    }
}
