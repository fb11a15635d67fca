// Stand-in for Canducci.Zip.ZipCodeLoad (not served), the client of an outside CEP web service that
// can't be had here: a plain stand-in with no service behind it, so every lookup answers as the
// service does for a CEP it does not know (Erro).
using System;

namespace Canducci.Zip
{
    public class ZipCodeLoad : IDisposable
    {
        public ZipCodeInfo Find(ZipCode zipCode)
        {
            return new ZipCodeInfo { Erro = true, Zip = zipCode?.Value };
        }

        public void Dispose()
        {
        }
    }
}
