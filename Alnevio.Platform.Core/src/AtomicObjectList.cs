namespace Alnevio.Platform.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// List type which overrides the standard <see cref="List{T}"/> constructions so that
    /// its elements will always be of type <see cref="AtomicObject"/> and whose elements
    /// inherit from the list's parent <see cref="AtomicObject"/> (i.e. the 'owner' of the list).
    /// </summary>
    public class AtomicObjectList : List<AtomicObject>
    {
        #region Public Methods

        /// <summary>
        /// Overload of generic AddRange. Adds the elements of the specified collection to the end of
        /// the <see cref="AtomicObjectList"/>. Overload means each <see cref="AtomicObject"/> added to the
        /// <see cref="AtomicObjectList"/> is informed of the parent <see cref="AtomicObject"/>.
        /// </summary>
        /// <typeparam name="T">Type which should conform to a list-generic type of <see cref="AtomicObject"/>.</typeparam>
        /// <param name="collection">Collection containing the <see cref="AtomicObject"/> elements to be added to the end of the <see cref="AtomicObjectList"/>. The collection itself cannot be null, but it can contain elements that are null, if type <see cref="AtomicObject"/> accepts null as a valid value.</param>
        /// <param name="parentAtomicObject">Parent <see cref="AtomicObject"/> of this <see cref="AtomicObjectList"/> list.</param>
        public void AddRange<T>(IEnumerable<T> collection, AtomicObject parentAtomicObject)
        {
            // Call base Add range then loop through AtomicObject list
            // ensuring the parentAtomicObject is populated
            base.AddRange(collection.Cast<AtomicObject>());
            // The collection is enumerated a second time here, so a lazily generated sequence must
            // yield the same element instances again or the parent set here lands on objects that
            // were never added. A null element throws when its parent is assigned, after the range
            // has already been added.
            collection.Cast<AtomicObject>().ToList().ForEach(x => { x.parentAtomicObject = parentAtomicObject; });
        }
        #endregion Public Methods
    }
}
