/*
 * Models a manually issued fiscal note as an outbound movement that carries a seller, a price
 * table, an operation nature and tickets. Efetivar writes the imported referenced documents into
 * the history before handing over to the base class. IniciarFactory adds the seller and the price
 * table to the factory setup inherited from the base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    using MongoDB.Bson;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
    using Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

    public class NotaFiscalManual : DocumentoFiscal, IMovimentacaoSaida, ITipoMovimento, IMovimentacaoVendedor,
        IMovimentacaoComissaoSubsidiada, IMovimentacaoNaturezaOperacao, IMovimentacaoTicket
    {
        
        public override TipoMovimentacao Tipo
        {
            get { return TipoMovimentacao.NotaFiscalManual; }
        }

        
        public virtual PessoaHistorico Vendedor { get; protected set; }

        
        public virtual TabelaPreco TabelaPreco { get; protected set; }

        
        public virtual string NomeUsuario { get; protected set; }

        
        public virtual bool ComissaoSubsidiada { get; protected set; }

        
        public virtual INaturezaOperacao NaturezaOperacao { get; protected set; }

        
        public virtual IEnumerable<string> Tickets { get; protected set; }

        
        public override void Efetivar(string nomeUsuario)
        {
            // A blank or whitespace caller name falls back to the user name stored on the note,
            // for both the history entry and the base call.
            if (string.IsNullOrWhiteSpace(nomeUsuario))
                nomeUsuario = NomeUsuario;

            int totalReferencias = this.MovimentacoesReferenciadas.Count();
            string documentosImportados = string.Empty;

            // With no references, no history entry is written. This guard also keeps Remove below
            // from being called on an empty string with index -1.
            if (totalReferencias > 0)
            {
                using (var enumerator = this.MovimentacoesReferenciadas.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        MovimentacaoReferenciada movimentacaoReferenciada = enumerator.Current;
                        // Each reference appends a piece such as " <type> 15,", so references
                        // numbered 15 and 16 build " <type> 15, <type> 16,".
                        string documento = string.Format(" {0} {1},", movimentacaoReferenciada.TipoMovimentacao, movimentacaoReferenciada.Numero);

                        documentosImportados += documento;
                    }
                }

                // Remove drops the trailing comma, giving "Documentos importados: <type> 15,
                // <type> 16". The entry is recorded with Situacao as it stands before
                // base.Efetivar runs.
                AdicionarHistorico(Situacao, nomeUsuario, string.Format("Documentos importados:{0}", documentosImportados.Remove(documentosImportados.Length - 1)));
            }

            base.Efetivar(nomeUsuario);
        }

        
        /// <summary>
        /// Subclasses chain onto this result, so any factory started from a subclass also has the
        /// seller and price table set.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return base.IniciarFactory(nomeUsuario)
                .SetarVendedor(Vendedor)
                .SetarTabelaPreco(TabelaPreco);
        }

        
        public NotaFiscalManual()
        {
        }
    }
}
