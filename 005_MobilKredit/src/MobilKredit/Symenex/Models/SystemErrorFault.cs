/*
 * Fault that adds a description to the inherited message; of its members, only FaultDescription
 * carries a DataMember attribute for data contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Symenex.Models
{
    [DataContract]
    public class SystemErrorFault : SimpleMessageFault
    {
        public SystemErrorFault(string message, string faultDescription)
            : base(message)
        {
            this.FaultDescription = faultDescription;
        }

        [DataMember]
        public string FaultDescription { get; set; }

        public override string ToString()
        {
            // Joins the message and the description with a newline, so the message "Failed" and
            // the description "Timeout" give two lines of output.
            return this.Message + System.Environment.NewLine + this.FaultDescription;
        }
    }
}
