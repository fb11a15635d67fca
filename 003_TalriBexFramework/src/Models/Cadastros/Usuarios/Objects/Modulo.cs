/*
 * Defines, per module type, which rights a user can hold on it. A static table, built once when
 * the type is first used, pairs each TipoModulo with a rights set taken from ModuloCrud or
 * ModuloCustom and is indexed into a lookup by module type. ObterDireitosModulo is the only way to
 * read that table; Restricao uses it both to filter the rights it receives and to fill in the ones
 * left out.
 */
using TalriBex.Framework.Models.Enums.Usuarios;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    /// <summary>
    /// Immutable pairing of a module type with its allowed rights; instances exist to populate the
    /// static table.
    /// </summary>
    public class Modulo
    {
        /// <summary>
        /// Assigns both properties with no validation, so a null rights sequence is accepted and
        /// would later be returned by ObterDireitosModulo.
        /// </summary>
        public Modulo(TipoModulo tipoModulo, IEnumerable<TipoDireito> direitos)
        {
            TipoModulo = tipoModulo;
            // Stored as given, not copied, so the module shares the sequence object it was handed.
            Direitos = direitos;
        }

        /// <summary>
        /// ToLookup groups entries by TipoModulo; if a type were listed twice, ObterDireitosModulo
        /// would return the first entry in list order. The file generator modules use
        /// DireitosVisualizarExecutar, Autenticacao uses only DireitosExecutar, and Pessoa,
        /// ProdutoServico, Pagamento, Recebimento, the two movement modules, PontoDeVenda, Sngpc
        /// and FarmaciaPopular use ModuloCustom sets. A TipoModulo value not in this list has no
        /// entry, so lookups for it find nothing.
        /// </summary>
        private static readonly ILookup<TipoModulo, Modulo> Modulos = new List<Modulo>
        {
            new Modulo(TipoModulo.CalculoPrecoCusto, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.CalculoPrecoVenda, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.CartaCorrecao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.CentroCusto, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Comissao, ModuloCrud.DireitosVisualizarAtualizar),
            new Modulo(TipoModulo.Configuracao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Conta, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.DeclaracaoExportacao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Etiqueta, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.FatorConversao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.FormaPagamento, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Frete, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.GeradorArquivoEfdContribuicao, ModuloCrud.DireitosVisualizarExecutar),
            new Modulo(TipoModulo.GeradorArquivoInventario, ModuloCrud.DireitosVisualizarExecutar),
            new Modulo(TipoModulo.GeradorArquivoBalanca, ModuloCrud.DireitosVisualizarExecutar),
            new Modulo(TipoModulo.GeradorArquivoTerminalConsulta, ModuloCrud.DireitosVisualizarExecutar),
            new Modulo(TipoModulo.GeradorArquivoSintegra, ModuloCrud.DireitosVisualizarExecutar),
            new Modulo(TipoModulo.GeradorArquivoSpedFiscal, ModuloCrud.DireitosVisualizarExecutar),
            new Modulo(TipoModulo.GerenciadorBoleto, ModuloCrud.DireitosVisualizarAtualizar),
            new Modulo(TipoModulo.GestaoEmpresarial, ModuloCrud.DireitosVisualizar),
            new Modulo(TipoModulo.Grade, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Grupo, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.Inutilizacao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Jornada, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.LinhaColuna, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.ManifestacaoDestinatario, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Marca, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.EmailModelo, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.MontagemComposicao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Kit, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.MovimentacaoCtrc, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.MovimentoConta, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.FluxoCaixa, ModuloCrud.DireitosVisualizar),
            new Modulo(TipoModulo.Cheque, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.NCMNBS, ModuloCrud.DireitosVisualizarAtualizar),
            new Modulo(TipoModulo.Objeto, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Observacao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.OperacaoFiscal, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.Perfil, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.PlanoConta, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Profissao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Promocao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.RelacaoProdutoFornecedor, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.RelacaoVendedorCliente, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.Relatorio, ModuloCrud.DireitosVisualizar),
            new Modulo(TipoModulo.RenegociacaoECobranca, ModuloCrud.DireitosVisualizarAtualizar),
            new Modulo(TipoModulo.SequenciaMovimentacao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Setor, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TabelaPreco, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TipoPersonalizado, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TributacaoEstadual, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TributacaoFederal, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TributacaoIPI, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TributacaoMunicipal, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.TributacaoPISCOFINS, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Turno, ModuloCrud.DireitosVisualizarAdicionarAtualizarVisualizarRelatorio),
            new Modulo(TipoModulo.UnidadeMedida, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Usuario, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Pessoa, ModuloCustom.DireitosPessoa),
            new Modulo(TipoModulo.LivroMovimentacaoCombustivel, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Autenticacao, ModuloCrud.DireitosExecutar),
            new Modulo(TipoModulo.ProdutoServico, ModuloCustom.DireitosProdutoEServico),
            new Modulo(TipoModulo.Localizacao, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Bico, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Tanque, ModuloCrud.DireitosVisualizarAdicionarAtualizar),
            new Modulo(TipoModulo.Pagamento, ModuloCustom.DireitosPagamentoRecebimento),
            new Modulo(TipoModulo.Recebimento, ModuloCustom.DireitosPagamentoRecebimento),
            new Modulo(TipoModulo.Delivery, ModuloCrud.DireitosVisualizar),
            new Modulo(TipoModulo.MovimentacaoEntrada, ModuloCustom.DireitosMovimentacaoEntrada),
            new Modulo(TipoModulo.MovimentacaoSaida, ModuloCustom.DireitosMovimentacaoSaida),
            new Modulo(TipoModulo.PontoDeVenda, ModuloCustom.DireitosPontoDeVenda),
            new Modulo(TipoModulo.Sngpc, ModuloCustom.DireitosSngpc),
            new Modulo(TipoModulo.FarmaciaPopular, ModuloCustom.DireitosFarmaciaPopular)
        }.ToLookup(m => m.TipoModulo);

        /// <summary>
        /// Key of the lookup; each entry is grouped under this value.
        /// </summary>
        public TipoModulo TipoModulo { get; }
        /// <summary>
        /// Rights allowed on the module, in the order of the supplying set; Restricao appends
        /// missing rights in this same order.
        /// </summary>
        public IEnumerable<TipoDireito> Direitos { get; }

        /// <summary>
        /// Indexing an ILookup with an absent key yields an empty sequence instead of throwing, so
        /// FirstOrDefault gives null and the method returns null, not an empty set, for a module
        /// type missing from the table. Example: TipoModulo.Comissao returns
        /// DireitosVisualizarAtualizar.
        /// </summary>
        public static IEnumerable<TipoDireito> ObterDireitosModulo(TipoModulo modulo) => Modulos[modulo].FirstOrDefault()?.Direitos;                
    }    
}
