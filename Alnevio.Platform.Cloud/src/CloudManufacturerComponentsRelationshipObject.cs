/*
 * Holds one node of a tree of grouped components: its components, child nodes, its prefix text and
 * id, the parent's prefix id, and a map from child prefix ids to prefix strings. Only the child
 * list starts initialised (empty); the component list and ChildPrefixes start null until assigned.
 */
using System.Collections.Generic;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Composite cloud type to manage hierarchies in window frame.
    /// </summary>
    public class CloudManufacturerComponentsRelationshipObject
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CloudManufacturerComponentsRelationshipObject() { }

        public List<CloudManufacturerComponentObject> CloudManufacturerComponentObjects { get; set; }

        public List<CloudManufacturerComponentsRelationshipObject> childCloudManufacturerComponentsRelationshipObjects = new List<CloudManufacturerComponentsRelationshipObject>();

        public Dictionary<long, string> ChildPrefixes { get; set; }

        public long? ParentPrefixId { get; set; }

        public string Prefix { get; set; }

        public long? PrefixId { get; set; }
    }
}
