    /*
     * Part of the view model for the list of outgoing movements (saídas). It exposes the
     * button-visibility flags for the selected row and the printing routines for NFCe DANFE and
     * the sales record. The NFCe path asks the service channel to fill the compressed authorised
     * XML, decodes it into an NFeProc with ObterNFe, and turns it into a report with
     * ObterDanfeNfce. The sales-record path maps a MovimentacaoDto into a RegistroVendaImpresso
     * and prints it. The shared DadosSistema configuration picks the report variant and the
     * printer call in every path: the A4 flag first, then the roll size.
     */
    namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
    {
        using System.Collections.Generic;
        using System.Linq;
        using System.Threading.Tasks;
        using System.Windows;
        using Base.ViewModels;
        using DevExpress.XtraReports.UI;
        using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
        using MelriRa.Application.Main.Dto.Movimentacoes;
        using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
        using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
        using MelriRa.Infrastructure.Crosscutting.Enum;
        using MelriRa.Infrastructure.Crosscutting.Helper;
        using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
        using MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda;
        using MelriRa.Infrastructure.Crosscutting.Module;
        using MelriRa.Infrastructure.Crosscutting.Mvvm;
        using MelriRa.Infrastructure.Crosscutting.Mvvm.Collections;
        using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
        using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
        using MelriRa.Infrastructure.Crosscutting.Report.Models;
        using MelriRa.Infrastructure.Crosscutting.Report.RegistroVenda;
        using MelriRa.Infrastructure.Crosscutting.View.Interfaces.InformacoesTransacoes;
        using Otus.Infraestrutura.Interfaces;
        using Otus.Infraestrutura.Models;
        using Otus.Infraestrutura.ViewModels;

        public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
        {
            #region Propriedades

            /// <summary>
            /// Propriedade que retorna a visibilidade do botão que faturar o documento auxiliar no documento do tipo nota manual.
            /// </summary>
            public bool FaturarDocumentoAuxiliarParaNotaManualVisivel
            {
                // The three guards short-circuit in order. A null Itens or an invalid selection
                // returns false before the Pode… check runs, so that check never runs without a
                // valid selected row.
                get
                {
                    return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && PodeFaturarDocumentoAuxiliarParaNotaManual();
                }
            }

            /// <summary>
            /// Propriedade que retorna a visibilidade do botão que faturar o documento auxiliar no documento do tipo ordem de serviço.
            /// </summary>
            public bool MesclarDocumentoAuxiliarOrdemServicoVisivel
            {
                // The same guard chain applies here. Itens.Selecionado.Dto is only dereferenced
                // after SelecionadoValido has passed.
                get { return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && PodeMesclarDocumentoAuxiliarOrdemServico(Itens.Selecionado.Dto); }
            }

            /// <summary>
            /// Propriedade que retorna a visibilidade do botão que faturar o documento auxiliar no documento do tipo venda .
            /// </summary>
            public bool MesclarDocumentoAuxiliarVendaVisivel
            {
                get { return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && PodeMesclarDocumentoAuxiliarVenda(Itens.Selecionado.Dto); }
            }

            /// <summary>
            /// Propriedade que retorna a visibilidade do botão que faturar o orçamento no documento .
            /// </summary>
            public bool MesclarOrcamentoVisivel
            {
                // This follows the same pattern as the two flags above, with the selected row's
                // Dto passed to PodeMesclarOrcamento.
                get { return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && (PodeMesclarOrcamento(Itens.Selecionado.Dto)); }
            }

            /// <summary>
            /// Propriedade que retorna a propriedade que indica a exibição do botão para faturar serviço.
            /// </summary>
            public bool FaturarServicosDavOsVisivel
            {
                // Unlike the flags above, there is no Itens or selection guard here. The result
                // depends entirely on PodeFaturarServicos.
                get { return PodeFaturarServicos(); }
            }

            /// <summary>
            /// Propriedade que retorna a propriedade que indica a exibição do botão para duplicar a movimentação.
            /// </summary>
            public bool DuplicarMovimentacaoVisivel
            {
                // There is no selection guard here either. The result depends entirely on
                // PodeDuplicarMovimentacao.
                get { return PodeDuplicarMovimentacao(); }
            }

            #endregion Propriedades

            #region Métodos

            /// <summary>
            /// Método que faz a impressão da Danfe.
            /// </summary>
            /// <param name="dto">Objeto da movimentação.</param>
            public void ImprimirNfce(MovimentacaoDto dto)
            {
                // The loader is not shown in this method, but the finally block hides it on every
                // exit. That covers normal completion, an exception, and the early return when no
                // matching history entry exists.
                try
                {
                    MovimentacaoDto dtoPreenchido;
                    if (dto.Situacao.Codigo.Equals(4)) //NFCe Cancelado
                    {
                        // For a cancelled NFCe, the service fills the cancelled variant of the
                        // compressed authorised XML. The returned dto, not the argument, is what
                        // ObterNFe later reads.
                        dtoPreenchido = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(dto));
                        // The cancellation protocol and event time come from the first history
                        // entry whose situation matches the cancelled code. FirstOrDefault yields
                        // null when no such entry exists.
                        HistoricoDto historico = dtoPreenchido.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == 4);
                        // Without that history entry there is nothing to print the cancellation
                        // data from. The method returns silently and prints nothing.
                        if (!historico.IsNotNull())
                            return;

                        var danfeNfce = ObterDanfeNfceCancelado(ObterNFe(dtoPreenchido), historico.ProtocoloAutorizacao, historico.DataHoraRegistroEvento);

                        // With the A4 flag set, the report goes through the DANFE-specific printer
                        // call, otherwise through the generic Imprimir. ObterDanfeNfce checks the
                        // same flag, so the report layout and the printer call always agree.
                        if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                            _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(danfeNfce);
                        else
                            _impressoraNaoFiscalService.Imprimir(danfeNfce);
                    }
                    else
                    {
                        // The non-cancelled path fills the regular authorised XML. It then decodes
                        // and builds the DANFE separately in each branch, at the moment of
                        // printing.
                        dtoPreenchido = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(dto));

                        if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                            _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(ObterDanfeNfce(ObterNFe(dtoPreenchido)));
                        else
                            _impressoraNaoFiscalService.Imprimir(ObterDanfeNfce(ObterNFe(dtoPreenchido)));
                    }
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }

            /// <summary>
            /// Cria o registro de venda impresso.
            /// </summary>
            /// <param name="dto">Objeto dto.</param>
            /// <returns>retorna o registro de venda impresso.</returns>
            private RegistroVendaImpresso ObterRegistroVendaImpresso(MovimentacaoDto dto)
            {
                // For the null-object MovimentacaoDtoNull, this returns null rather than a record,
                // so callers must handle a null result.
                if (dto.Is<MovimentacaoDtoNull>())
                    return null;

                // The cancelled flag uses the same situation code that ImprimirNfce treats as
                // cancelled.
                var cancelado = dto.Situacao.Codigo == 4;

                // Select is deferred, so the item builders run only when ComItens or the report
                // enumerates the sequence. The barcode falls back to an empty string when the
                // product or its barcode is absent.
                var itens = dto.Itens.Select(i => ItemRegistroVendaImpresso
                    .Criar()
                    .ComNumero(i.Numero)
                    .ComCodigo(i.ProdutoServico.CodigoInterno)
                    .ComBarras(i.ProdutoServico?.Produto?.CodigoBarras ?? string.Empty)
                    .ComDescricao(i.ProdutoServico.Descricao)
                    .ComUnidadeMedida(i.ProdutoServico.UnidadeMedida.Sigla)
                    .ComQuantidade(i.Quantidade)
                    .ComPrecoUnitario(i.PrecoUnitario)
                    .ComDesconto(i.TotalDesconto)
                    .ComTotal(i.TotalLiquido)
                    .ComTotalBruto(i.TotalBruto)
                    .ComAcrescimo(i.TotalOutrasDespesas)
                    .ComObservacao(i.ObservacaoDigitada)
                    .ComCancelado(i.Cancelado)
                    .Build());

                // Only payments with a positive Valor become printed lines. For example, payments
                // of 50 and 0 produce a single line of 50.
                var pagamentos = dto.ItensPagamentos.Where(x => x.Valor > 0).Select(i => ItemPagamentoRegistroVendaImpresso
                    .Criar()
                    .ComDescricao(RetornarDescricao(i))
                    .ComValor(i.Valor)
                    .ComValorDigitado(i.ValorDigitado)
                    .Build());

                // The company and customer addresses are joined into one line as "Logradouro,
                // Numero Complemento Bairro Municipio-UF", or empty when the address is the null
                // object. TotalRecebido sums ValorDigitado over all payments, including the
                // zero-value ones filtered out above. SubTotal adds products and services, for
                // example 80 + 20 = 100.
                return RegistroVendaImpresso
                    .Criar()
                    .ComNumero(dto.Numero)
                    .ComCancelado(cancelado)
                    .ComNomeEmpresa(dto.Empresa.Nome)
                    .ComDocumentoEmpresa(dto.Empresa.CpfCnpjFormatado)
                    .ComDataEmissao(dto.DataHoraEmissao)
                    .ComEnderecoEmpresa(dto.Empresa.EnderecoPrincipal.IsNot<EnderecoDtoNull>() ? $"{dto.Empresa.EnderecoPrincipal.Logradouro}, {dto.Empresa.EnderecoPrincipal.Numero} {dto.Empresa.EnderecoPrincipal.Complemento} {dto.Empresa.EnderecoPrincipal.Bairro} " + $"{dto.Empresa.EnderecoPrincipal.Municipio?.Nome}-{dto.Empresa.EnderecoPrincipal.Municipio?.UF?.Sigla}" : string.Empty)
                    .ComTelefoneEmpresa(dto.Empresa.TelefonePrincipal.Numero)
                    .ComNomeCliente(dto.Pessoa.Nome)
                    .ComDocumentoCliente(string.IsNullOrEmpty(dto.Pessoa.CpfCnpjFormatado) ? string.Empty : dto.Pessoa.CpfCnpjFormatado)
                    .ComEnderecoCliente(dto.Pessoa.EnderecoPrincipal.IsNot<EnderecoDtoNull>() ? "Endereço: " + $"{dto.Pessoa.EnderecoPrincipal.Logradouro}, {dto.Pessoa.EnderecoPrincipal.Numero} {dto.Pessoa.EnderecoPrincipal.Complemento} {dto.Pessoa.EnderecoPrincipal.Bairro} " + $"{dto.Pessoa.EnderecoPrincipal.Municipio?.Nome}-{dto.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla}" : string.Empty)
                    .ComTelefoneCliente(string.IsNullOrEmpty(dto.Pessoa.TelefonePrincipal.Numero) ? string.Empty : $"Telefone: {dto.Pessoa.TelefonePrincipal.Numero}")
                    .ComItens(itens)
                    .ComPagamentos(pagamentos)
                    .ComDesconto(dto.TotalDescontoAplicado)
                    .ComAcrescimo(dto.TotalOutrasDespesas)
                    .ComTotal(dto.Total)
                    .ComTotalRecebido(dto.ItensPagamentos.Sum(x => x.ValorDigitado))
                    .ComTroco(dto.Troco)
                    .ComSubTotal(dto.TotalProdutos + dto.TotalServicos)
                    .ComObservacao(dto.Observacao)
                    .ComFrete(dto.TotalFrete)
                    .Build();
            }
            
            /// <summary>
            /// The checks run in a fixed order and the first match wins. Dynamic PIX requires a
            /// network containing "pix" and at least one entry with an EndToEndId. Static PIX
            /// requires every entry to lack one. A null wallet list makes "== true" false, so both
            /// PIX checks fall through.
            /// </summary>
            private static string RetornarDescricao(ItemPagamentoDto i)
            {
                // PIX Dinâmico
                if (i.EspeciePagamento.Codigo == 24 && i.InformacoesTransacaoCarteriaDigital?.Any(x => x.Rede.ToLower().Contains("pix")) == true && i.InformacoesTransacaoCarteriaDigital?.Any(x => !x.EndToEndId.IsNullOrEmpty()) == true)
                    return "PagInst(PIX)Dinâmico";
                // PIX Estático
                if (i.EspeciePagamento.Codigo == 24 && i.InformacoesTransacaoCarteriaDigital?.Any(x => x.Rede.ToLower().Contains("pix")) == true && i.InformacoesTransacaoCarteriaDigital?.All(x => x.EndToEndId.IsNullOrEmpty()) == true)
                    return "PagInst(PIX)Estático";
                // Cartão: o TEF informa se é débito ou crédito
                if (i.EspeciePagamento.Codigo == 2 && i.InformacoesTransacaoTef.Any(x => x.Debito))
                    return "Cartão de débito";
                // If the TEF list mixes debit and credit entries, the debit check above wins
                // because it runs first. An empty TEF list matches neither check and falls to the
                // species description.
                if (i.EspeciePagamento.Codigo == 2 && i.InformacoesTransacaoTef.Any(x => !x.Debito))
                    return "Cartão de crédito";
                // Caso padrão, informa o nome da espécie
                return i.EspeciePagamento.Descricao;
            }

            /// <summary>
            /// Realiza a impressão do registro de venda.
            /// </summary>
            private void ImprimirRegistroVenda(RegistroVendaImpresso registroVendaImpresso)
            {
                try
                {
                    // The loader is shown before the confirmation dialog. Declining returns early,
                    // and the finally block still hides it.
                    LoaderProcessoService.MostrarLoader("Imprimindo...");

                    // The question is only asked when SolicitarImpressao is enabled. Any answer
                    // other than Yes cancels the print.
                    if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressao.Valor && DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o registro de venda?") != MessageBoxResult.Yes)
                        return;

                    IRelatorio impresso;
                    // The A4 flag takes precedence over the roll size. Only when A4 is off does
                    // TamanhoBobina choose between the 56/57/58 mm layout and the 79/80 mm layout,
                    // and any size other than FiftySixFiftySeven gets the 79/80 mm layout.
                    if (!DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                        impresso = DadosSistema.TamanhoBobina != TamanhoBobina.FiftySixFiftySeven ? new RelatorioRegistroVenda79Mm80Mm(registroVendaImpresso, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, DadosSistema.EmpresaLogada.Imagem) : (IRelatorio)new RelatorioRegistroVenda56Mm57Mm58Mm(registroVendaImpresso, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, DadosSistema.EmpresaLogada.Imagem);
                    else
                        impresso = new RelatorioRegistroVendaA4(registroVendaImpresso, DadosSistema.EmpresaLogada.Imagem);

                    // Printing runs on a background task that is not awaited. The finally block
                    // therefore hides the loader as soon as the task is queued, not when printing
                    // ends.
                    Task.Factory.StartNew(() => { _impressoraNaoFiscalService.Imprimir(impresso); });
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }

            /// <summary>
            /// Método que busca as informações do DANFE para NFCe.
            /// </summary>
            /// <param name="movimentacao">Objeto de movimentação.</param>
            /// <returns>Retorna o objeto de NFe.</returns>
            private NFeProc ObterNFe(MovimentacaoDto movimentacao)
            {
                // This reads the compressed field filled by the service's Preencher… calls in
                // ImprimirNfce. The field holds Base64 text of GZip data, which is decoded back to
                // the XML string.
                var arquivoAutorizado = HelperString.DecodificarBase64CompactoGzipParaString(movimentacao.XmlTextoAutorizadoNfceCompactadoGZip);

                // The authorised XML is deserialised into NFeProc. The cast assumes the content
                // matches that type.
                return (NFeProc)HelperXml.StringXmlToObject(arquivoAutorizado, typeof(NFeProc));
            }

            /// <summary>
            /// Prepara todos os dados para emissão da NFCe.
            /// </summary>
            /// <param name="nfeProc">Objeto NFeProc.</param>
            /// <param name="via">Via que deve ser impressa do documento NFCe.</param>
            /// <returns>XtraReport.</returns>
            private static XtraReport ObterDanfeNfce(NFeProc nfeProc, int via = 1)
            {
                // The report receives a single integer parameter titled "Via", which defaults to
                // 1, along with the NFeProc as its data object.
                var parametros = new Parametros
                {
                    ListaDeParametros = new List<IParametro>
                    {
                        new Parametro
                        {
                            Tipo = typeof(int),
                            Titulo = "Via",
                            Valor = via
                        }
                    },
                    Objeto = nfeProc
                };

                // The A4 flag is checked before the roll size, mirroring ImprimirRegistroVenda and
                // ImprimirNfce. A4 output ignores TamanhoBobina entirely.
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                {
                    Relatorio danfeA4 = new RelatorioDanfeNfceA4(nfeProc, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce);
                    danfeA4.Parametros = parametros;
                    return danfeA4.Processar();
                }

                // Each branch constructs the layout, attaches the same parameters, and returns the
                // XtraReport produced by Processar.
                switch (DadosSistema.TamanhoBobina)
                {
                    case TamanhoBobina.FiftySixFiftySeven:
                        // The 56/57/58 mm layout is used only for FiftySixFiftySeven. It takes no
                        // setting for the summarised DANFE, unlike the 79/80 mm layout.
                        return new RelatorioDanfeNfce56Mm57Mm58Mm(nfeProc, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                DadosSistema.EmpresaLogada.Imagem,
                                DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce,
                                DadosSistema.ImprimirItemResumidoDanfeNfce,
                                DadosSistema.RollPaper)
                            {
                                Parametros = parametros
                            }.Processar();

                    // Any other roll size, including values added to the enum later, falls through
                    // to the 79/80 mm layout.
                    default:
                        return new RelatorioDanfeNfce79Mm80Mm(nfeProc, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.ImprimirItemResumidoDanfeNfce,
                                DadosSistema.ImprimirDanfeResumidoNfce,
                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                DadosSistema.EmpresaLogada.Imagem,
                                DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce,
                                DadosSistema.RollPaper)
                            {
                                Parametros = parametros
                            }.Processar();
                }
            }

            #endregion Métodos
        }
    }
