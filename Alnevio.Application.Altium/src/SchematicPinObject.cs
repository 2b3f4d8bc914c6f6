/*
 * Holds a pin's designator and its x and y position. The fields are internal so code in the
 * assembly can set them, and the get-only properties read them; the empty constructor leaves a
 * null designator at 0, 0.
 */
namespace Alnevio.Application.Altium
{
    public class SchematicPinObject
    {
        internal string pinDesignator;
        internal int xLocation;
        internal int yLocation;

        internal string PinDesignator
        {
            get { return pinDesignator; }
        }
        internal int XLocation
        {
            get       { return xLocation;     }
        }
        internal int YLocation
        {
            get       { return yLocation;     }
        }

        internal SchematicPinObject() : base()
        {
        }

        internal SchematicPinObject(string pinDesignator, int xLocation, int yLocation)
        {
            this.pinDesignator = pinDesignator;
            this.xLocation = xLocation;
            this.yLocation = yLocation;
        }
    }
}
