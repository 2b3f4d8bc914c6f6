/*
 * Manufacturer component model returned by the by-id, part number and alternatives queries. It
 * holds the component's identity, links, lifecycle status, and lists of technical details, lowest
 * price breaks, datasheets and categories.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class ManufacturerComponent
    {
        public String Description { get; set; }
        public Int64 ManufacturerComponentId { get; set; }
        public String ManufacturerName { get; set; }
        public List<String> ManufacturerNameAlias { get; set; }
        public String ManufacturerPartImageURL { get; set; }
        public String ManufacturerPartNumber { get; set; }
        public String ManufacturerPartURL { get; set; }
        public Int32? LifeCycleStatusId { get; set; }
        public string LifeCycleStatusName { get; set; }
        /// <summary>
        /// No constructor creates these lists, so each can be null when it is left unset.
        /// </summary>
        public List<TechnicalDetail> TechnicalDetails { get; set; }
        public List<LowestPriceBreak> LowestPriceBreaks { get; set; }
        public List<string> DatasheetURLs { get; set; }
        public List<string> Categories { get; set; }

    }
}
