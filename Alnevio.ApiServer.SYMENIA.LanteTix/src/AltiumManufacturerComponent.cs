/*
 * Extends the manufacturer component DTO with Altium data: two lists of Altium ids, a nullable
 * RoHS flag and a list of normalised parametric parameters.
 */
using System.Collections.Generic;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    public class AltiumManufacturerComponent : ManufacturerComponent
    {
        public List<string> AltiumIds
        {
            get;
            set;
        }

        public List<string> AltiumPrivateIds
        {
            get;
            set;
        }

        public bool? RoHSCompliant
        {
            get;
            set; 
        }
        
        public List<NormalisedParametricParameter > NormalisedParametricParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Both id lists start empty, so items can be added at once; NormalisedParametricParameter
        /// and RoHSCompliant stay null until assigned.
        /// </summary>
        public AltiumManufacturerComponent()
        {
            AltiumIds = new List<string>();
            AltiumPrivateIds= new List<string>(); 
        }
    }
}
