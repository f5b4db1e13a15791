/*
 * Attribute that carries a tag string, readable through Tag.
 */
using System;

namespace CyveVia.Core.ViewModels.Base
{
    public class DeepLink : Attribute
    {
        public string Tag { get; }

        public DeepLink(string tagName)
        {
            Tag = tagName;
        }
    }
}
