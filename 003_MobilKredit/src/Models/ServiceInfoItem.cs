/*
 * Holds the version string reported for the service; the parameterless constructor leaves it null.
 */
using MobilKredit.Symenex.Models;
using System;

namespace MobilKredit.Models
{
    public class ServiceInfoItem : IServiceInfoItemDto
    {
        public ServiceInfoItem()
        {
        }

        public ServiceInfoItem(string version)
        {
            Version = version;
        }

        public string Version { get; set; }
    }
}
