/*
 * Turns a mobile order into a sales record, saves it, and builds the receipt the mobile app
 * prints; it can also rebuild that receipt later for a saved record. CriarRegistroVenda hands
 * almost every injected repository to PedidoMobile.PreencherDependencias and builds the record. It
 * then effects and queues the record for storage before calling ObterImpressao. ObterImpressao
 * assembles the receipt as rows of columns, and for every width except 50 mm it also attaches a
 * Base64 PNG from ObterImpressoBase64. ObterImpressoPorDocumentoFiscalId reaches the same
 * ObterImpressao from a stored id.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Report.RegistroVenda;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class RegistroVendaMobileService : IRegistroVendaMobileService
    {
        /// <summary>
        /// Of these repositories, only the two movement repositories are used here and not passed
        /// on; the configuration repository is both read here and passed on, and the other eleven
        /// are only handed to PreencherDependencias.
        /// </summary>
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;

        /// <summary>
        /// No argument is checked, so a null repository fails only when the method that uses it
        /// runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of publicly visible methods", MessageId = "1")]
        public RegistroVendaMobileService(
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
            IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
            IObjetoRepositoryRead objetoRepositoryRead,
            IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
        {
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _tabelaRepositoryRead = tabelaRepositoryRead;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
            _relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
        }

        /// <summary>
        /// Steps run in a fixed order: load configuration, build the record, effect it, hand it to
        /// the write repository, then print from the same in-memory object, so the receipt shows
        /// the number and totals set during creation and effecting.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of publicly visible methods", MessageId = "1")]
        public Impressao CriarRegistroVenda(Emitente empresa, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile, LarguraImpressoMobile larguraImpressao)
        {
            // Configuration is looked up by the user's company id rather than the empresa
            // argument, and the same object is passed on to PreencherDependencias.
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            // The cast applies to the result of CriarRegistroVenda, so an InvalidCastException is
            // thrown if that chain produces another movement type.
            var registroVenda = (RegistroVenda)pedidoMobile.PreencherDependencias
            ( 
                _objetoRepositoryRead,
                _formaPagamentoRepositoryRead,
                _tabelaRepositoryRead,
                _configuracaoRepositoryRead,
                _configuracaoServidorRepositoryRead,
                _pessoaRepositoryRead,
                _sequenciaMovimentacaoRepositoryRead,
                _sequenciaMovimentacaoRepositoryWrite,
                _produtoServicoEmpresaRepositoryRead,
                null,
                _operacaoFiscalRepositoryRead,
                _contaRepositoryRead,
                _relacaoEspecieContaRepositoryRead,
                empresa,
                usuarioIdentity.NomeUsuario,
                0,
                TipoMovimentacao.RegistroVenda,
                configuracao
            )
            .CriarRegistroVenda();
            registroVenda.Efetivar(usuarioIdentity.NomeUsuario);
            _movimentacaoRepositoryWrite.AddAsync(registroVenda);
            return ObterImpressao(empresa, registroVenda, larguraImpressao);
        }

        /// <summary>
        /// Every row is built for every width; the width only changes the item layout and whether
        /// the image is attached, so the row list and RelatorioBase64 can exist side by side.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of publicly visible methods", MessageId = "2")]
        private Impressao ObterImpressao(Emitente empresa, RegistroVenda registroVenda, LarguraImpressoMobile larguraImpressao)
        {
            #region Cabeçalho

            var impressao = new Impressao();

            // At 50 mm, RelatorioBase64 is left unset and only the rows are returned. At 58 mm, 80
            // mm and any other width, the image is generated, and it can still be null if
            // generation fails.
            if (larguraImpressao != LarguraImpressoMobile.m50mm)
            {
                impressao.RelatorioBase64 = ObterImpressoBase64(empresa, registroVenda, larguraImpressao);
            }

            // The header reads the company from registroVenda.Empresa, while the image uses
            // empresa.Imagem from the argument, so the two must describe the same company.
            var enderecoEmpresa = registroVenda.Empresa.EnderecoPrincipal;

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(registroVenda.Empresa.Nome).IsCentralizado().ComDestaque()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"CNPJ: {registroVenda.Empresa.CpfCnpjFormatado}").IsCentralizado()));
            // The state abbreviation is upper-cased here but not in the customer address below,
            // and a missing municipality prints as an empty gap.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{enderecoEmpresa.Logradouro}, {enderecoEmpresa.Numero} - {enderecoEmpresa.Bairro} {enderecoEmpresa.Municipio?.Nome} - {$"{enderecoEmpresa.ObterSiglaUf()}".ToUpper()}").IsCentralizado()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("REGISTRO DE VENDA").IsCentralizado()));
            // Separator rows are built by calling the padding helper on an empty string with 32
            // and '-'.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("".PreencherComCaractereDireita(32, '-')).IsCentralizado()));
          
            #endregion

            #region Corpo

            // This header row lines up with the two-column item rows that the 80 mm layout prints.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"CÓDIGO  DESCRIÇÃO")).Add(Coluna.Criar().ComTexto("QTD  UNIT  TOTAL").IsAlinhadoDireita()));

            // Only items implementing IItemDocumentoFiscal are printed; any other entries in Itens
            // are skipped.
            foreach (var item in registroVenda.Itens.OfType<IItemDocumentoFiscal>())
            {
                // Code and description are joined, passed to CopiarTexto with 20 as its length
                // argument, and upper-cased.
                var descricao = HelperString.CopiarTexto($"{item.ProdutoServico.CodigoInterno} {item.ProdutoServico.Descricao}", 20).ToUpper();
                // For example, quantity 2.5 in KG, unit price 1.23456 and net total 3.09 give
                // "2.50KG  1.2346  3.09". The #0.00## pattern keeps two to four decimals, and n2
                // uses the current culture's separators.
                var valores = $"{item.Quantidade:#0.00##}{item.ProdutoServico.UnidadeMedida.Sigla}  {item.PrecoUnitario:#0.00##}  {item.TotalLiquido:n2}";

                // At 80 mm the description and values share one row. Every other width uses three
                // rows: the description, the right-aligned values, and a dash separator.
                if (larguraImpressao == LarguraImpressoMobile.m80mm)
                {
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(descricao)).Add(Coluna.Criar().ComTexto(valores).IsAlinhadoDireita()));
                }
                else
                {
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(descricao)));
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(valores).IsAlinhadoDireita()));
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("".PreencherComCaractereDireita(32, '-'))));
                }
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

            // The count covers every entry in Itens, including any skipped by the OfType filter
            // above, so it can exceed the number of printed item rows.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("QTD TOTAL DE ITENS").ComPeso(3)).Add(Coluna.Criar().ComTexto(registroVenda.Itens.Count().ToString()).IsAlinhadoDireita()));

            // The gross total is printed first; the surcharge and discount rows follow only when
            // they are above zero, and the amount due comes last.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("VALOR TOTAL R$")).Add(Coluna.Criar().ComTexto($"{registroVenda.TotalBruto:n2}").IsAlinhadoDireita()));

            if (registroVenda.TotalOutrasDespesas > decimal.Zero)
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("ACRÉSCIMO R$")).Add(Coluna.Criar().ComTexto($"{registroVenda.TotalOutrasDespesas:n2}").IsAlinhadoDireita()));
            }

            if (registroVenda.TotalDescontos > decimal.Zero)
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("DESCONTO R$")).Add(Coluna.Criar().ComTexto($"{registroVenda.TotalDescontos:n2}").IsAlinhadoDireita()));
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("VALOR A PAGAR R$").ComDestaque()).Add(Coluna.Criar().ComTexto($"{registroVenda.Total:n2}").IsAlinhadoDireita().ComDestaque()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("FORMA DE PGTO")).Add(Coluna.Criar().ComTexto("VALOR PAGO").IsAlinhadoDireita()));

            // Declaring ItemPagamento in the foreach casts each element, so a payment entry of
            // another type throws InvalidCastException.
            foreach (ItemPagamento itemPagamento in registroVenda.Pagamentos)
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{itemPagamento.Descricao}").ComDestaque()).Add(Coluna.Criar().ComTexto($"{itemPagamento.Valor:n2}").IsAlinhadoDireita().ComDestaque()));
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

            #endregion

            #region Rodapé

            // A record without a person prints a single unidentified-consumer line. Otherwise the
            // document, name and address each print only when present, so a person with none of
            // them adds no lines.
            if (registroVenda.Pessoa != null)
            {
                if (!string.IsNullOrEmpty(registroVenda.Pessoa.Documento))
                {
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"CONSUMIDOR {registroVenda.Pessoa.DocumentoFormatado}").IsCentralizado().ComDestaque()));
                }

                if (!string.IsNullOrEmpty(registroVenda.Pessoa.Nome))
                {
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(registroVenda.Pessoa.Nome).IsCentralizado()));
                }

                var enderecoPessoa = registroVenda.Pessoa.EnderecoPrincipal;

                if (enderecoPessoa != null)
                {
                    // Unlike the company address, this one is null-checked and its state
                    // abbreviation keeps its original casing.
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{enderecoPessoa.Logradouro}, {enderecoPessoa.Numero} - {enderecoPessoa.Bairro} {enderecoPessoa.Municipio?.Nome ?? string.Empty} - {enderecoPessoa.ObterSiglaUf()}").IsCentralizado()));
                }
            }
            else
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"CONSUMIDOR NÃO IDENTIFICADO").IsCentralizado().ComDestaque()));
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

            // The 000000000 format pads the number to nine digits, so 1234 prints as 000001234.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Registro de venda No.: {registroVenda.Numero:000000000}").ComDestaque().IsCentralizado()));
            // The G format prints the short date and long time of the current culture.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Emissão: {registroVenda.DataHoraEmissao:G}").ComDestaque().IsCentralizado()));

            // The observation block, with its own separator, appears only when the text is
            // non-empty, and it is given weight 1.
            if (!string.IsNullOrEmpty(registroVenda.Observacao))
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(registroVenda.Observacao).ComPeso(1)));
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

            // The footer ends with the system release text from InformacoesSistema between two
            // separators.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Sistema ZenriZo {InformacoesSistema.ObterReleaseSistema()}").IsCentralizado()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(32, '-')).IsCentralizado()));

            // The record number is also attached as document information, separate from the
            // printed rows.
            impressao.ComInformacaoDocumento
            (
                InformacaoDocumento
                    .Criar()
                    .ComNumero(registroVenda.Numero)
            );

            #endregion

            return impressao;
        }

        /// <summary>
        /// Returns null when the id resolves to nothing or to a movement other than a
        /// RegistroVenda; the caller must handle that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of publicly visible methods", MessageId = "0")]
        public Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId, LarguraImpressoMobile larguraImpressao)
        {
            // TryParseReferencia turns the string into the id type the repository expects, and the
            // is pattern both type-checks and binds the record.
            if (_movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(documentoFiscalId)) is RegistroVenda registroVenda)
            {
                return ObterImpressao(empresa, registroVenda, larguraImpressao);
            }

            return null;
        }


        /// <summary>
        /// Returns the receipt as a Base64 PNG, or null on any exception. Only m58mm selects the
        /// narrow report, and every other width, including m50mm if called directly, uses the 80 mm
        /// report.
        /// </summary>
        public string ObterImpressoBase64(Emitente empresa, RegistroVenda registroVenda, LarguraImpressoMobile larguraImpressora)
        {
            try
            {
                // The cast throws if ObterImpresso returns another printable type; that exception
                // is caught below and yields null.
                var obj = (Infrastructure.Crosscutting.Model.RegistroVenda.RegistroVendaImpresso)registroVenda.ObterImpresso();

                var stream = new MemoryStream();

                if (larguraImpressora == LarguraImpressoMobile.m58mm)
                {
                    // Both reports receive the same arguments and are exported as a 600 dpi PNG
                    // into the memory stream.
                    new RelatorioRegistroVenda56Mm57Mm58Mm(obj, false, 50, true, empresa.Imagem).Processar().ExportToImage(stream, new DevExpress.XtraPrinting.ImageExportOptions() { Resolution = 600, Format = System.Drawing.Imaging.ImageFormat.Png });
                }
                else
                {
                    new RelatorioRegistroVenda79Mm80Mm(obj, false, 50, true, empresa.Imagem).Processar().ExportToImage(stream, new DevExpress.XtraPrinting.ImageExportOptions() { Resolution = 600, Format = System.Drawing.Imaging.ImageFormat.Png });
                }

                // ToArray copies the whole buffer no matter where the stream position is, so the
                // export does not need to rewind it.
                var compressedBase64 = Convert.ToBase64String(stream.ToArray());
                return compressedBase64;

            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and execution then falls through to the
                // null return, which leaves the receipt's image unset.
                LoggerFactory.CreateLog().LogError("Erro ao gerar impressão base64", ex.Message);
            }

            return null;
        }
    }
}
