/*
 * Loads boletos through the company-scoped base repository and attaches to each one the receivable
 * installment named by its ParcelaReceberReferencia. The list and paged finds fetch all referenced
 * installments in one batch and match them in memory, while the single find looks up one
 * installment directly. Both paths pass each installment to ValidarParcela, which throws unless it
 * exists and is a ParcelaRecebimentoBoleto.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class BoletoRepositoryRead : RepositoryEmpresaRead<Boleto>, IBoletoRepositoryRead
    {
        /// <summary>
        /// Source of the installments attached to each boleto.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRepositoryRead;

        public BoletoRepositoryRead(IParcelaRepositoryRead<ParcelaRecebimento> parcelaRepositoryRead)
        {
            _parcelaRepositoryRead = parcelaRepositoryRead;
        }
        public override IEnumerable<Boleto> Find(ISpecification<Boleto> specification)
        {
            var retorno = base.Find(specification);
            // The same sequence from the base search is returned after each boleto has its
            // installment set.
            Preencher(retorno);
            return retorno;
        }
        public async Task<IPage<Boleto>> Find(ISpecification<Boleto> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = (short)1, int tamanho = int.MaxValue)
        {
            // The search itself runs in the base repository; only the resulting list is rebuilt
            // into a new page after being filled.
            var retorno = await base.Find(specification, informacao, pagina, tamanho);
            return new Page<Boleto>(pagina: pagina, totalRegistrosPorPagina: tamanho,
                                    lista: Preencher(retorno.Lista));
        }
        public override Boleto FindOne(ISpecification<Boleto> specification)
        {
            var retorno = base.FindOne(specification);
            // A null result is returned as is, with no installment lookup.
            if (!HelperObject.IsNull(retorno))
                return Preencher(retorno);
            return retorno;
        }

        private IEnumerable<Boleto> Preencher(IEnumerable<Boleto> boletos)
        {
            // Distinct means a shared installment is requested once: three boletos pointing at the
            // same installment yield a single id.
            var idsParcelasAReceber = boletos.Select(x => x.ParcelaReceberReferencia).Distinct();

            // Materialized as a list so every boleto in the loop can search the same fetched set.
            var parcelas = _parcelaRepositoryRead.GetIn(x => x.Id, idsParcelasAReceber).ToListEmptyWhenNull();

            // A boleto with no matching installment in the batch makes ValidarParcela throw.
            Parallel.ForEach(boletos, (boleto) =>
            {
                ParcelaRecebimentoBoleto parcela = ValidarParcela(parcelas.FirstOrDefault(x => x.Id.Equals(boleto.ParcelaReceberReferencia)), boleto);
                boleto.SetarParcelaRecebimento(parcela);
            });

            return boletos;
        }

        private Boleto Preencher(Boleto boleto)
        {
            var parcelaRecebimentoReferenciaId = boleto.ParcelaReceberReferencia;

            var parcelaRecebimento = _parcelaRepositoryRead.GetOneBy(x => x.Id, parcelaRecebimentoReferenciaId);

            boleto.SetarParcelaRecebimento(ValidarParcela(parcelaRecebimento, boleto));

            return boleto;
        }

        private ParcelaRecebimentoBoleto ValidarParcela(ParcelaRecebimento parcelaRecebimento, Boleto boleto)
        {
            // The message carries the boleto's NossoNumero and Id.
            if (parcelaRecebimento.IsNull())
                throw new Exception($"Parcela não localizada. Boleto {boleto.NossoNumero} - {boleto.Id}");

            // Installments of any other type are rejected, with their document and status in the
            // message.
            if (parcelaRecebimento is ParcelaRecebimentoBoleto)
                return parcelaRecebimento.To<ParcelaRecebimentoBoleto>();

            throw new Exception("Falha ao obter parcela vinculada ao boleto. Parcela de origem não possui conta que gera boleto. " +
             $"Verifique a parcela: {parcelaRecebimento.ToDocumentoOrdem} Situação: {parcelaRecebimento.ObterSituacao().Descricao}");
        }
    }
}
