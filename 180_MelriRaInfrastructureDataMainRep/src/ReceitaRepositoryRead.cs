/*
 * Builds the rows of the definitive medicine sales balance book from prescriptions stored in
 * MongoDB. The prescriptions are filtered by date and subdivision in the database. They are then
 * loaded into memory together with every Medicamento product, and each prescription item is joined
 * to its medicine. Further filtering through the search DTO's validation methods happens in
 * memory, and each joined pair becomes one flat DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    /// <summary>
    /// Read repository over Receita documents; collections come from the inherited GetCollection.
    /// </summary>
    public class ReceitaRepositoryRead : RepositoryRead<Receita>, IReceitaRepositoryRead
    {
        /// <summary>
        /// Returns one row per prescription item that matches a medicine; a prescription with three
        /// matching items yields three rows, and a prescription with none yields no rows.
        /// </summary>
        public IEnumerable<BalancoVendaMedicamentoLivroDefinitivoItemDto> ObterItensBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, String idEmpresa)
        {
            // An ObjectId embeds its creation time, so ids generated from the initial date and
            // from the ToFinalDia value of the final date bound the insertion time when compared
            // with Id.
            var inicial = ObjectId.GenerateNewId(pesquisaDto.DataInicial.Date);
            var final = ObjectId.GenerateNewId(pesquisaDto.DataFinal.ToFinalDia());
            Expression<Func<Receita, bool>> filtrosReceitas;
            Expression<Func<Receita, bool>> filtrosReceitasQueVenderamMedicamentos;

            // DataDispensacao filters on the record's Id, meaning when it was stored; any other
            // choice filters on DataPrescricao.
            if (pesquisaDto.TipoFiltroDataReceita == TipoFiltroDataReceita.DataDispensacao)
            {
                filtrosReceitas = x => x.Ativo &&
                                           (x.Id >= inicial && x.Id <= final) &&
                                           (Int32)x.SubdivisaoTipoReceituario ==
                                           (Int32)pesquisaDto.SubdivisaoTipoReceituario;

                // Same range as above but without the subdivision comparison, used when every
                // SNGPC subdivision is requested.
                filtrosReceitasQueVenderamMedicamentos = x => x.Ativo &&
                                                              (x.Id >= inicial && x.Id <= final);
            }
            else
            {
                // ToFinalDia is applied only to DataFinal, so the lower bound compares against
                // DataInicial exactly as given, including any time part.
                filtrosReceitas = x => x.Ativo &&
                                           (x.DataPrescricao >= pesquisaDto.DataInicial && x.DataPrescricao <= pesquisaDto.DataFinal.ToFinalDia()) &&
                                           (Int32)x.SubdivisaoTipoReceituario == (Int32)pesquisaDto.SubdivisaoTipoReceituario;

                filtrosReceitasQueVenderamMedicamentos = x => x.Ativo &&
                                                              (x.DataPrescricao >= pesquisaDto.DataInicial && x.DataPrescricao <= pesquisaDto.DataFinal.ToFinalDia());

            }

            // TodasSNGPC drops the subdivision condition; any other subdivision must match
            // exactly.
            var selectReceitas = (pesquisaDto.SubdivisaoTipoReceituario == SubdivisaoTipoReceituario.TodasSNGPC ?
                                                                        GetCollection<Receita>().AsQueryable().Where(filtrosReceitasQueVenderamMedicamentos) :
                                                                        GetCollection<Receita>().AsQueryable().Where(filtrosReceitas));

            // AsEnumerable runs the query here, so everything after this point is evaluated in
            // memory.
            var receitas = selectReceitas.AsEnumerable().ToListEmptyWhenNull();
            // Every Medicamento is loaded with no filter, because the join below matches on its Id
            // as a string.
            var medicamentos = GetCollection<ProdutoServico>().OfType<Medicamento>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();

            // The join is inner, so items whose ProdutoServicoReferencia matches no medicine are
            // dropped. The DTO filters for prescription type and therapeutic class run before and
            // after the join. The projection copies prescriber and quantity data from the
            // prescription and its item.
            return receitas.Where(receita => pesquisaDto.VerificarTipoReceitaValido(receita.TipoReceituario))
                .SelectMany(receita => receita.ReceitaMedicamentos,
                    (receita, item) => new { receita, item })
                .Join(medicamentos, a => a.item.ProdutoServicoReferencia, medicamento => medicamento.Id.ToString(),
                    (a, medicamento) => new { a, medicamento })
                .Where(a => pesquisaDto.VerificarClasseTerapeuticaValida(a.medicamento.ClasseTerapeutica.Codigo))
            .Select(a => new { a, dcb = a.medicamento.DenominacaoComumBrasileiraAnvisa })
                    .Select(a => new BalancoVendaMedicamentoLivroDefinitivoItemDto
                    {
                        CodigoDcb = a.dcb?.Codigo.ToStringEmptyWhenNull(),
                        DescricaoDcb = a.dcb?.Descricao.ToStringEmptyWhenNull(),
                        NomeMedicamento = a.a.medicamento?.Descricao.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull(),
                        ApresentacaoConcentracao =
                            $"{a.a.medicamento?.QuantidadeUnidadeFarmacotecnica} {a.a.medicamento?.UnidadeFarmacotecnica.Descricao}".ToStringEmptyWhenNull(),
                        NumeroNotificacao = a.a.a.receita.Notificacao,
                        DataNotificacao = a.a.a.receita.DataPrescricao,
                        NomePrescritor = a.a.a.receita.PrescritorNome,
                        CrmPrescritor = a.a.a.receita.Prescritor.Numero,
                        QuantidadePrescrita = a.a.a.item.Quantidade,
                        QuantidadeDispensada = a.a.a.item.QuantidadeVenda
                    }).ToListEmptyWhenNull();
        }
    }
}
