/*
 * Keeps a single local running total for the cash-withdrawal point and adds to it or subtracts
 * from it, but only when the configuration enables the value-based withdrawal point. Only the
 * first stored record is read and updated.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using static Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.PontoDeVendas.Aggregates;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class ValorSangriaService
    {
        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;

        public ValorSangriaService(IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead)
        {
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;
        }

        public void AlterarValor(decimal valor, bool aumentar = true)
        {
            if (!ConfiguracaoDto.Saida.PontoDeSangria.Valor)
                return;
            
            var valorSangria = _valorSangriaRepositoryRead.Find(ValorSangriaLocalSpecifications.All())
                .FirstOrDefault();
            
            // With no stored record, a decrease is ignored and an increase creates the record
            // holding the given value.
            if (valorSangria.IsNull())
            {
                if (!aumentar)
                    return;
                var novoValorSangria = ValorSangriaLocal.Criar().ComValor(valor);
                _valorSangriaRepositoryWrite.Add(novoValorSangria);
                return;
            }
            
            // For example, a stored 100 becomes 130 with AlterarValor(30) and 70 with
            // AlterarValor(30, false).
            _valorSangriaRepositoryWrite.Update(aumentar
                ? valorSangria.ComValor(valorSangria.Valor + valor)
                : valorSangria.ComValor(valorSangria.Valor - valor));
        }
    }
}
