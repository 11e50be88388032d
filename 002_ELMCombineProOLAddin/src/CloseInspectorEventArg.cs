/*
 * Carries one read-only string ID, which Connect's close handler uses to find and drop an
 * inspector wrapper.
 */
using System;

namespace ELMCombineProOLAddin
{
    class CloseInspectorEventArg : System.EventArgs
    {
        readonly string id;

        public CloseInspectorEventArg(string itemID)
        {
            id = itemID;
        }

        public string ID
        {
            get { return id; }
        }
    }
}
