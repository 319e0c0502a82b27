/*
 * Settable implementation of IServiceInfoItemDto that carries the service version string.
 */
using Ordering.Domain.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public class ServiceInfoItemDto : IServiceInfoItemDto
    {
        public string Version { get; set; }
    }
}
