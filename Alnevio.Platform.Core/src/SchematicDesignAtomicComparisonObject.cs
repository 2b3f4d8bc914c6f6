/*
 * Specialises the comparison row for schematic designs. It builds the row's slot layout from a
 * list of objects and reverses the added/deleted meaning of the missing flags. The factory methods
 * create validators and renditions in the same order, one status slot followed by one slot per
 * object, so each slot has the same index in both lists. The status methods read
 * ObjectsAndLinksMatch, so an explicit false extra status turns a matching row into a warning and
 * shows a link-warning icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Core
{
    public class SchematicDesignAtomicComparisonObject : AtomicComparisonObject
    {
        public SchematicDesignAtomicComparisonObject(List<DataSourceValidator> initDataSourceValidator, List<DataSourceRendition> initDataSourceRendition)
            : base(initDataSourceValidator, initDataSourceRendition)
        {
        }

        public static SchematicDesignAtomicComparisonObject CreateAtomicComparisonObject(List<AtomicObject> atomicObjects)
        {
            //  Create a new child library comparison amalgamator.
            List<DataSourceRendition> dsr = CreateAtomicComparisonObjectDataSourceRendition(atomicObjects);
            // Both lists follow the order of atomicObjects, so each object's rendition and
            // validator share an index.
            return new SchematicDesignAtomicComparisonObject(CreateAtomicComparisonObjectDataSourceValidator(atomicObjects), dsr);
        }

        internal static List<DataSourceRendition> CreateAtomicComparisonObjectDataSourceRendition(List<AtomicObject> atomicObjects)
        {
            //  Set-up aggregator controls.
            List<DataSourceRendition> dsr = new List<DataSourceRendition>();

            int displayIndex = 0;
            // The status column is 400 wide. Each object then gets a 310-wide column named
            // aco_CompLib1, aco_CompLib2 and so on, titled with its UniqueIdentifier text. Two
            // objects give three renditions with display indexes 0, 1 and 2.
            dsr.Add(new DataSourceRendition("aco_Status", "Object Description", String.Empty, false, 400, displayIndex++));

            int library = 1;
            foreach (AtomicObject child in atomicObjects)
            {
                dsr.Add(new DataSourceRendition("aco_CompLib" + library++, child.UniqueIdentifier.ToString(), String.Empty, false, 310, displayIndex++));
            }

            return dsr;
        }
        internal static List<DataSourceValidator> CreateAtomicComparisonObjectDataSourceValidator(List<AtomicObject> atomicObjects)
        {
            //  Set-up aggregator controls.
            List<DataSourceValidator> dsv = new List<DataSourceValidator>();

            // Slot 0 is typed GenericObject to match the description slot. Each object slot is
            // named with its UniqueIdentifier text, the same text AddAtomicObjectComparisonElement
            // looks for, and is declared as string. An empty list yields only the status slot.
            dsv.Add(new DataSourceValidator("aco_Status", typeof(GenericObject), null, null, null, false, false, false, false));

            foreach (AtomicObject child in atomicObjects)
            {
                dsv.Add(new DataSourceValidator(child.UniqueIdentifier.ToString(), typeof(string), null, null, null, false, false, false, false));
            }

            return dsv;
        }

        /// <summary>
        /// Same order as the base, but a missing first object shows as deleted and a missing later
        /// object as added; the final test uses ObjectsAndLinksMatch, so a failed extra status also
        /// shows the warning.
        /// </summary>
        public override Image GetCompareStatus()
        {
            if (objectsEmpty)
                return ImageLibrary.transparent16;
            else if (firstObjectMissing && !nextObjectMissing)
                return ImageLibrary.delete16;
            else if (!firstObjectMissing && nextObjectMissing)
                return ImageLibrary.addBlue16;
            else 
                if (!ObjectsAndLinksMatch)
                    return ImageLibrary.warning16;
                else
                    return ImageLibrary.checkmarkGreen16;
        }

        internal override string GetCompareStatusString()
        {
            if (objectsEmpty)
                return "Empty";
            else if (firstObjectMissing && !nextObjectMissing)
                return "Not In Library";
            else if (!firstObjectMissing && nextObjectMissing)
                return "Not In Source";
            else
            {
                // Tells the causes apart: objects matching with a failed extra status gives Link
                // Missing, differing objects with no failed extra status gives Differences Found,
                // and both together give the combined label.
                if (!ObjectsAndLinksMatch)
                    if (ObjectsMatch)
                        return "Link Missing";
                    else if (ExtraCompareStatusIsMatch)
                        return "Differences Found";
                    else
                        return "Differences Found and Link Missing";
                else
                    return "No Differences";
            }
        }

        /// <summary>
        /// Colours swap to follow the icons: LightCoral for a missing first object, LightBlue for a
        /// missing later one.
        /// </summary>
        internal override Nullable<Color> GetCompareStatusColour()
        {
            if (objectsEmpty)
                return null;
            else if (firstObjectMissing && !nextObjectMissing)
                return Color.LightCoral;
            else if (!firstObjectMissing && nextObjectMissing)
                return Color.LightBlue;
            else if (!ObjectsAndLinksMatch)
                return Color.Orange;
            else
                return Color.LightGreen;
        }

        #region ExtraCompareStatus
        public override Image GetExtraCompareStatus()
        {
            // Null falls back to the base transparent icon, true also gives transparent, and only
            // an explicit false shows the link warning.
            if (extraCompareStatusIsMatch != null)
            {
                if ((bool)extraCompareStatusIsMatch)
                    return ImageLibrary.transparent16;
                else
                    return ImageLibrary.linkWarning16;
            }
            else
                return base.GetExtraCompareStatus();
        }
        #endregion ExtraCompareStatus
    }
}
