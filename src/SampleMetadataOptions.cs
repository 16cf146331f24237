/*
 * A [Flags] enum: None means no options, and SampleOption is the lowest bit.
 */
using System;

namespace ZALLALIA
{
    [Flags]
    public enum SampleMetadataOptions
    {
        None = 0,
        SampleOption = 1
    }
}
