/*
 * A page of results, adding the covariant item list to the shared IPage contract.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IPage<out TResult> : IPage
    {
         IEnumerable<TResult> Lista { get; }
    }
}
