using System;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Describes a member of an attribute index enum; Label is the attribute's display label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class IndexPropertiesAttribute : Attribute
    {
        public string Label { get; set; }
    }
}
