/*
 * Pairs a list of block entries with their summary counts. No constructor assigns either property,
 * so both are null on a new instance until set, and the setters raise no change notification.
 */
using System;
using System.Collections.Generic;

namespace PrivoVex.Data
{
    [Serializable]
    public class cCompleteBlockData : PropertyChanges
    {
            private List<cBlockData> _BlockData;
            private cBlockDataCount _BlockDataCount;
        
            public List<cBlockData> BlockData
            {
                get
                {
                    return this._BlockData;
                }
                set
                {
                    this._BlockData = value;
                }
            }
            public cBlockDataCount BlockDataCount
            {
                get
                {
                    return this._BlockDataCount;
                }
                set
                {
                    this._BlockDataCount = value;
                }
            }
    }
}
