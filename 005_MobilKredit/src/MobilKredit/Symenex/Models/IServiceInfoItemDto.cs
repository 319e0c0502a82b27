/*
 * Service information that holds just one member, a version string.
 */
using Ordering.Domain.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IServiceInfoItemDto
    {
        string Version { get; set; }
    }
}
