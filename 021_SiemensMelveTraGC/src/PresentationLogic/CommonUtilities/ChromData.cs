using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.PresentationLogic.CommonUtilities
{
    /// <summary>
    /// Auffangbehälter für die beiden möglichen Detektorausgaben Samples.ScanAD1 und Samples.ScanAD2
    /// </summary>
    public class ChromData
    {
        /// <summary>
        /// Items are kept in the order they were added; one detector id may appear more than once,
        /// because nothing here checks for duplicates.
        /// </summary>
        private List<ChromDataItem> _dataItemList = new List<ChromDataItem>();
        /// <summary>
        /// Liefert die im Behälter gespeicherten Detektordaten (Samples.ScanAD1 o. Samples.ScanAD2)
        /// </summary>
        public IEnumerable<ChromDataItem> DetectorData
        {
            // Returns the live list without a copy, typed as IEnumerable so callers cannot add to
            // it. Use AddDetectorData to add items.
            get
            {
                return _dataItemList;
            }
        }

        private Dictionary<string, byte[]> _dataDict = new Dictionary<string, byte[]>();

        /// <summary>
        /// Container-level binary data, kept apart from the per-detector dictionaries in each
        /// ChromDataItem. The live dictionary is returned, so callers change it directly.
        /// </summary>
        public Dictionary<string, byte[]> BinaryData
        {
            get
            {
                return _dataDict;
            }
        }

        /// <summary>
        /// Erzeugt ein ChromData Objekt
        /// </summary>
        public ChromData()
        {
        }

        /// <summary>
        /// fügt ein ChromDataItem für den angegeben Detektor ein
        /// </summary>
        /// <param name="detectorId"></param>
        /// <returns></returns>
        public ChromDataItem AddDetectorData(int detectorId)
        {
            // Creates the item, stores it and returns it, so the caller can fill it through Add
            // afterwards.
            ChromDataItem item = new ChromDataItem(detectorId);
            _dataItemList.Add(item);

            return item;
        }

        public string SourceName
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds the binary blocks of one detector, keyed by a data id.
    /// </summary>
    public class ChromDataItem
    {
        private int _detectorId;

        public int DetectorId
        {
            get
            {
                return _detectorId;
            }
        }

        private Dictionary<string, byte[]> _dataDict = new Dictionary<string, byte[]>();

        public ChromDataItem(int detectorId)
        {
            _detectorId = detectorId;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate dataId and ArgumentNullException
        /// on a null one, so each id can be stored only once per item.
        /// </summary>
        public void Add(string dataId, byte[] binaryData)
        {
            _dataDict.Add(dataId, binaryData);
        }

        public Dictionary<string, byte[]> BinaryData
        {
            get
            {
                return _dataDict;
            }
        }
    }
}
