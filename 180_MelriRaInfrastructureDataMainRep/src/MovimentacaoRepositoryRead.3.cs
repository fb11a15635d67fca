/*
 * Builds the history report for one registered object: its descriptive data, its custom fields
 * marked for printing, and the DocumentoAuxiliarVendaOrdemServico documents that list it. The date
 * filter is chosen first as an expression over a single document. The object and movement
 * collections are then read and filtered on the client with LINQ to Objects. The object is matched
 * by its id, and the same id picks which line of each document becomes a history row. Document
 * filtering combines the date predicate with situation, company and technician conditions taken
 * from the parameters and the user identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        #region Public Methods
        /// <summary>
        /// Returns a list with one HistoricoObjetoDto per stored object whose id equals
        /// objetoReferencia. dataInicial and dataFinal bound the field named by filtroData, while
        /// situacaoMovimentacao, tecnicoReferencia and consolidado narrow the documents.
        /// usuarioIdentity supplies the company used when consolidado is false. Every id string
        /// that reaches ObjectId.Parse must be a valid ObjectId, or Parse throws FormatException:
        /// objetoReferencia, tecnicoReferencia when not empty, and IdEmpresa when consolidado is
        /// false.
        /// </summary>
        public IEnumerable<HistoricoObjetoDto> ObterHistoricoObjeto(string objetoReferencia, FiltroDataHoraDavOs filtroData, DateTime dataInicial,
                                                                    DateTime dataFinal, CodigoDescricaoDto situacaoMovimentacao, string tecnicoReferencia,
                                                                    bool consolidado, IUsuarioIdentity usuarioIdentity )
        {
            // Predicate over a single document, selected once here and evaluated later against
            // every candidate document inside the DavsOs projection.
            Expression<Func<DocumentoAuxiliarVendaOrdemServico, bool>> expressao;

            // Every branch compares only the .Date part on both sides, so the range covers whole
            // days and includes both ends: with dataInicial on day 2 at 15:00 and dataFinal on day
            // 5 at 08:00, a document dated day 2 at 09:00 or day 5 at 23:30 still passes, while
            // day 6 at 00:00 does not.
            switch ( filtroData )
            {
                case FiltroDataHoraDavOs.Emissao:
                    expressao = davOs => davOs.DataHoraEmissao.Date >= dataInicial.Date && davOs.DataHoraEmissao.Date <= dataFinal.Date;
                    break;

                case FiltroDataHoraDavOs.Entrega:
                    expressao = davOs => davOs.DataHoraEntrega.Date >= dataInicial.Date && davOs.DataHoraEntrega.Date <= dataFinal.Date;
                    break;

                case FiltroDataHoraDavOs.Recebimento:
                    expressao = davOs => davOs.DataHoraRecebimento.Date >= dataInicial.Date && davOs.DataHoraRecebimento.Date <= dataFinal.Date;
                    break;

                case FiltroDataHoraDavOs.Previsao:
                    expressao = davOs => davOs.DataHoraPrevisao.Date >= dataInicial.Date && davOs.DataHoraPrevisao.Date <= dataFinal.Date;
                    break;

                case FiltroDataHoraDavOs.Termino:
                    expressao = davOs => davOs.DataHoraTermino.Date >= dataInicial.Date && davOs.DataHoraTermino.Date <= dataFinal.Date;
                    break;

                // Unlike the other cases this tests the document's lines, and passes if any of
                // them has a warranty end in range, not necessarily the line for objetoReferencia.
                // Example: a document with line A (the requested object, warranty ending outside
                // the range) and line B (another object, warranty inside it) passes, and its row
                // for A is still produced with A's own DataFinalGarantia.
                case FiltroDataHoraDavOs.Garantia:
                    expressao = davOs => davOs.Objetos.Any( objeto => objeto.DataFinalGarantia.Date >= dataInicial.Date && objeto.DataFinalGarantia.Date <= dataFinal.Date );
                    break;

                // An undefined FiltroDataHoraDavOs value stops the method before either collection
                // is read.
                default:
                    throw new ArgumentOutOfRangeException( "filtroData", filtroData, null );
            }

            // Both collections are enumerated without a filter on the query, so every Where below
            // runs as LINQ to Objects on the client rather than on the server.
            var dataBaseObjetos = GetCollection<Objeto>().AsQueryable().ToEnumerable();
            // OfType keeps only movements that are DocumentoAuxiliarVendaOrdemServico, so other
            // Movimentacao subtypes never reach the history. In DavsOs each document must pass the
            // date predicate. Situation code 99 skips the situation test; any other code must
            // equal the document's code. consolidado true admits every company, false only the
            // user's IdEmpresa. A null or empty tecnicoReferencia admits any technician; otherwise
            // a document with no Tecnico is excluded, because the null-conditional comparison
            // yields false.
            var collectionMovimentacao = GetCollection<Movimentacao>().AsQueryable().ToEnumerable().OfType<DocumentoAuxiliarVendaOrdemServico>();

            // ObjectId.Parse runs once for each object scanned, so an empty object collection
            // returns an empty list even for a malformed id, while a malformed id with at least
            // one stored object throws when ToList enumerates. PlacaSerial takes Serial for
            // ObjetoSerial, otherwise the vehicle Placa, with an empty string when that chain
            // yields null. Veiculo is filled only for ObjetoVeiculo and is null for every other
            // object. CamposPersonalizados is an empty list when the object has no custom fields;
            // otherwise only fields with ExibirImpressao set are kept.
            var result = dataBaseObjetos.Where( objeto => objeto.Id == ObjectId.Parse( objetoReferencia ) ).Select
                                        ( 
                                            objeto => new HistoricoObjetoDto()
                                                               {
                                                                   Descricao = objeto.Descricao,
                                                                   PlacaSerial = objeto is ObjetoSerial ? objeto.To<ObjetoSerial>().Serial : objeto.To<ObjetoVeiculo>()?.Placa ?? string.Empty,
                                                                   Veiculo = objeto is ObjetoVeiculo ? new HistoricoObjetoVeiculoDto()
                                                                                                       {
                                                                                                           Modelo = objeto.To<ObjetoVeiculo>().Modelo.ToStringEmptyWhenNull(),
                                                                                                           Marca = objeto.To<ObjetoVeiculo>().Marca.ToStringEmptyWhenNull(),
                                                                                                           Cor = objeto.To<ObjetoVeiculo>().Cor.ToStringEmptyWhenNull(),
                                                                                                           Chassi = objeto.To<ObjetoVeiculo>().Chassi.ToStringEmptyWhenNull(),
                                                                                                           AnoFabricacao = objeto.To<ObjetoVeiculo>().AnoFabricacao.ToString(),
                                                                                                           Renavam = objeto.To<ObjetoVeiculo>().Renavam.ToStringEmptyWhenNull(),
                                                                                                           TipoCombustivel = objeto.To<ObjetoVeiculo>().TipoCombustivel.Descricao.ToStringEmptyWhenNull(),
                                                                                                           Cilindrada = objeto.To<ObjetoVeiculo>().Cilindrada.ToStringEmptyWhenNull(),
                                                                                                           Potencia = objeto.To<ObjetoVeiculo>().Potencia.ToStringEmptyWhenNull(),
                                                                                                           Motor = objeto.To<ObjetoVeiculo>().Motor.ToStringEmptyWhenNull(),
                                                                                                           Segmento = objeto.To<ObjetoVeiculo>().Segmento.ToStringEmptyWhenNull()
                                                                                                       } : null,
                                                                   CamposPersonalizados = objeto.CamposPersonalizado == null || !objeto.CamposPersonalizado.Any() ? new List<CampoPersonalizadoListaDto>() :
                                                                                                                                                                                   objeto.CamposPersonalizado.Where( z => z.ExibirImpressao ).Select
                                                                                                                                                                                   (
                                                                                                                                                                                       ( personalizado, i ) =>
                                                                                                                                                                                       {
                                                                                                                                                                                           // One output entry per printable field: Descricao
                                                                                                                                                                                           // comes from the field's type definition, while
                                                                                                                                                                                           // Informacao is set below by the call whose type
                                                                                                                                                                                           // argument matches the field's subtype.
                                                                                                                                                                                           var campoPersonalizado = new CampoPersonalizadoListaDto
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        Descricao = personalizado.TipoPersonalizado.Descricao
                                                                                                                                                                                                                    };

                                                                                                                                                                                           // Formats differ per subtype: date and time as
                                                                                                                                                                                           // dd/MM/yyyy hh:mm:ss, text with null turned into an
                                                                                                                                                                                           // empty string, and integers with the default
                                                                                                                                                                                           // ToString.
                                                                                                                                                                                           personalizado.ToDo<CampoPersonalizadoDataHora>( x => campoPersonalizado.Informacao = x.Valor.ToString( "dd/MM/yyyy hh:mm:ss" ) );
                                                                                                                                                                                           personalizado.ToDo<CampoPersonalizadoTexto>( x => campoPersonalizado.Informacao = x.Valor.ToStringEmptyWhenNull() );
                                                                                                                                                                                           personalizado.ToDo<CampoPersonalizadoInteiro>( x => campoPersonalizado.Informacao = x.Valor.ToString() );
                                                                                                                                                                                           // N2 gives two decimal places with group separators
                                                                                                                                                                                           // in the current culture, so 1234.5 becomes 1,234.50
                                                                                                                                                                                           // under an English culture.
                                                                                                                                                                                           personalizado.ToDo<CampoPersonalizadoNumerico>( x => campoPersonalizado.Informacao = x.Valor.ToString( "N2" ) );
                                                                                                                                                                                           // Booleans are written as Sim or Não.
                                                                                                                                                                                           personalizado.ToDo<CampoPersonalizadoBooleano>( x => campoPersonalizado.Informacao = x.Valor ? "Sim" : "Não" );

                                                                                                                                                                                           return campoPersonalizado;
                                                                                                                                                                                       }
                                                                                                                                                                                   ),
                                                                   DavsOs = collectionMovimentacao.Where( movimentacao => expressao.Compile().Invoke( movimentacao ) && 
                                                                                                                          ( situacaoMovimentacao.Codigo == 99 || movimentacao.Situacao.Codigo == situacaoMovimentacao.Codigo ) &&
                                                                                                                          ( consolidado || movimentacao.EmpresaReferencia == ObjectId.Parse( usuarioIdentity.IdEmpresa ) ) &&
                                                                                                                          ( string.IsNullOrEmpty( tecnicoReferencia ) || movimentacao.Tecnico?.PessoaReferencia == ObjectId.Parse( tecnicoReferencia ) ))
                                                                                                  .SelectMany( movimentacao => movimentacao.Objetos, ( movimentacao, objetoMovimentacao ) => new { movimentacao, objetoMovimentacao } )
                                                                                                  .Where( a => a.objetoMovimentacao.Objeto.Id == ObjectId.Parse( objetoReferencia ) )
                                                                                                  .Select( a => new HistoricoObjetoDavOsDto()
                                                                                                               {
                                                                                                                   Numero = a.movimentacao.Numero.ToString(),
                                                                                                                   Cliente = a.movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                                                                                                                   DataHoraPrevisao = a.movimentacao.DataHoraPrevisao,
                                                                                                                   DataHoraEntrega = a.movimentacao.DataHoraEntrega,
                                                                                                                   DataHoraEmissao = a.movimentacao.DataHoraEmissao,
                                                                                                                   DataHoraRecebimento = a.movimentacao.DataHoraRecebimento,
                                                                                                                   DataHoraTermino = a.movimentacao.DataHoraTermino,
                                                                                                                   DataFinalGarantia = a.objetoMovimentacao.DataFinalGarantia,
                                                                                                                   Status = a.movimentacao.StatusDocumentoAuxiliarOrdemServico?.Status?.Descricao,
                                                                                                                   Tecnico = a.movimentacao.Tecnico?.Nome.RemoverCaracteresNaoImprimiveis(),
                                                                                                                   Defeito = a.objetoMovimentacao.Defeito,
                                                                                                                   Diagnostico = a.objetoMovimentacao.Diagnostico,
                                                                                                                   TipoAtendimento = a.movimentacao.Atendimento.Descricao,
                                                                                                                   Prioridade = a.movimentacao.Prioridade.Descricao,
                                                                                                                   Situacao = a.movimentacao.Situacao.Descricao,
                                                                                                                   Total = a.movimentacao.Total,
                                                                                                                   TotalProdutos = a.movimentacao.TotalProdutos,
                                                                                                                   TotalServicos = a.movimentacao.TotalServicos,
                                                                                                                   Itens = a.movimentacao.Itens.Select( item => new HistoricoObjetoDavOsItemDto()
                                                                                                                                                              {
                                                                                                                                                                  Produto = item.ProdutoServico.Descricao,
                                                                                                                                                                  Quantidade = item.Quantidade,
                                                                                                                                                                  Preco = item.PrecoUnitario,
                                                                                                                                                                  Total = item.Total
                                                                                                                                                              } )
                                                                                                               }
                                                                                                  )
                                                               }
                                        );

            // ToList materializes only the outer list. CamposPersonalizados, DavsOs and each Itens
            // are still deferred queries, so their filters, the per-document Compile of expressao
            // and the ObjectId.Parse calls inside DavsOs run only when a caller enumerates them.
            // Within DavsOs, SelectMany pairs each document with each of its lines and keeps the
            // lines whose Objeto.Id matches. For example, a document with three lines, two of them
            // for the requested object, yields two rows. Both rows share the document's totals and
            // items but carry each line's own warranty, Defeito and Diagnostico.
            return result.ToList();
        }
        #endregion
    }
}
