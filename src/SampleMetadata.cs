/*
 * Property metadata that carries a SampleMetadataOptions value next to the default value and
 * optional change callback, readable later through Options; MainView uses it to register
 * UpdataUnit.
 */
using System.Windows;

namespace ZALLALIA
{
    /// <summary>
    /// 数据元
    /// </summary>
    public class SampleMetadata : FrameworkPropertyMetadata
    {
        SampleMetadataOptions _options;

        public SampleMetadata(object defaultValue, SampleMetadataOptions options)
            : base(defaultValue)
        {
            _options = options;
        }

        public SampleMetadata(object defaultValue, SampleMetadataOptions options, PropertyChangedCallback propertyChangedCallback)
            : base(defaultValue, propertyChangedCallback)
        {
            _options = options;
        }

        /// <summary>
        /// Read-only; the option is fixed once the metadata is constructed.
        /// </summary>
        public SampleMetadataOptions Options
        {
            get { return _options; }
        }
    }

}
