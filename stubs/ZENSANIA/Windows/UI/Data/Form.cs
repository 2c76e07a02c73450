// Stands in for the platform's data-bound form: a Form holding the entity it edits.
using System;

namespace ZENSANIA.Windows.UI.Data
{
    public class Form : System.Windows.Forms.Form
    {
        private object dataEntity;

        /// <summary>The entity the form edits; setting it calls OnDataEntityChanged.</summary>
        public object DataEntity
        {
            get { return dataEntity; }
            set
            {
                dataEntity = value;
                OnDataEntityChanged(EventArgs.Empty);
            }
        }

        /// <summary>Subclasses show the new entity here.</summary>
        protected virtual void OnDataEntityChanged(EventArgs e)
        {
        }
    }
}
