/*
 * Holds one customer record as four plain get/set properties, each backed by a private field. No
 * value is validated, so the strings may be null.
 */
namespace DynamicXap_CS
{
    public class Customer
    {
        private int customerIdValue;
        public int CustomerId
        {
            get { return this.customerIdValue; }
            set { this.customerIdValue = value; }
        }

        private string firstNameValue;

        public string FirstName
        {
            get { return this.firstNameValue; }
            set { this.firstNameValue = value; }
        }

        private string lastNameValue;

        public string LastName
        {
            get { return this.lastNameValue; }
            set { this.lastNameValue = value; }
        }

        private string urlValue;

        /// <summary>
        /// Kept as a plain string and never parsed as a Uri.
        /// </summary>
        public string Url
        {
            get { return this.urlValue; }
            set { this.urlValue = value; }
        }
    }
}
