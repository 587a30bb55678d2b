namespace SellaRix.Implement
{
    using System.IO;
    using System.Text;

    /// <summary>
    /// The string writer with encoding.
    /// </summary>
    public class StringWriterWithEncoding : StringWriter
    {
        #region Fields

        /// <summary>
        /// The encoding.
        /// </summary>
        private readonly Encoding encoding;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StringWriterWithEncoding"/> class.
        /// </summary>
        /// <param name="encoding">
        /// The encoding.
        /// </param>
        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Encoding.
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                return this.encoding;
            }
        }

        #endregion
    }
}
