/*
 * Key and display name of an operator, set through either constructor or the public setters.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Services;
using Prism.Mvvm;

namespace MobilKredit.Models
{
    public class Operator : IOperatorDto
    {
        public Operator()
        {
        }

        public Operator(string key, string name)
        {
            Key = key;
            Name = name;
        }

        public string Key { get; set; }

        public string Name { get; set; }
    }
}
