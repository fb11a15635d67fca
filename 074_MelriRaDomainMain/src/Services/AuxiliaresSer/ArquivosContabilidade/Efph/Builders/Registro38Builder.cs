/*
 * Turns a set of instalments into Registro38 records, one for each instalment not paid at sight,
 * each carrying its identifier, due date and value. The builder holds only the instalment sequence
 * between the setter and the creation call.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro38Builder
    {
        public virtual IEnumerable<Parcela> Parcelas { get; protected set; }

        private Registro38Builder() { }
        private Registro38Builder(IEnumerable<Parcela> parcelas) => Parcelas = parcelas;

        protected virtual Registro38Builder Build() => new Registro38Builder(Parcelas);

        public static Registro38Builder Criar() => new Registro38Builder();

        /// <summary>
        /// Stores the sequence on this builder and also returns a new builder that copies it, so
        /// either instance can be used afterwards.
        /// </summary>
        public virtual Registro38Builder ComParcelas(IEnumerable<Parcela> parcelas)
        {
            Parcelas = parcelas;
            return Build();
        }

        public virtual IEnumerable<Registro38> CriaRegistro38()
        {
            var registros38 = new List<Registro38>();

            Parcelas
                .Where(parcela => !parcela.AVista)
                .ToList()
                .ForEach(parcela =>
                    registros38.Add(Registro38.Criar()
                        .ComIdentificador($"{parcela.Documento}{parcela.Ordem}")
                        .ComVencimento(parcela.Vencimento)
                        .ComValor(parcela.Valor)));

            return registros38;
        }
    }
}
