using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Atributos do Registro 14
    /// "Tabela de Cadastro de Item (Mercadorias/Serviços)"
    /// </summary>
    public abstract class RegistroItem<T> where T : RegistroItem<T>, new()
    {
        /// <summary>
        /// P = Produto
        /// S – Serviço
        /// </summary>
        protected Enum.TipoProdutoServico _tipoProdutoServico;
        /// <summary>
        /// Produtos = P
        /// Serviços = S
        /// </summary>
        public string TipoProdutoServico => this._tipoProdutoServico == Enum.TipoProdutoServico.SERVICO ? "S" : "P";
        /// <summary>
        /// Atalho para identificar o Objeto 14
        /// </summary>
        public abstract string Tipo { get; }

        /// <summary>
        /// Each concrete record supplies its own Build. It must copy every field, including
        /// _tipoProdutoServico, into the new instance, otherwise the value is lost on the next
        /// Com... call.
        /// </summary>
        protected abstract T Build();

        protected RegistroItem()
        {
        }

        /// <summary>
        /// The argument order here has to match what each subclass's Build passes. All fields are
        /// positional strings or numbers, so a swap between two string arguments compiles and only
        /// shows up in the exported line.
        /// </summary>
        protected RegistroItem(string codigoproprio
            , string codigoanterior
            , string ncmex
            , string descricao
            , string descricaocomplementar
            , string siglaunidademedida
            , string descricaounidademedida
            , string siglaunidademedidaestoque
            , string descricaounidademedidaestoque
            , decimal fatorconversao
            , Enum.TipoProdutoServico tipoprodutoservico
            , string codigoanp
            , string codigobarras
            , int tipoitem
            , string codigogeneroitem
            , string codigoservicolc116
            , decimal aliquotainterna
            , string cstpiscofins
            , string tabelapiscofins
            , string itemtabelapiscofins
            , string codigoespecificadorsubstituicaotributaria
            )
        {
            this.CodigoProprio = codigoproprio;
            this.CodigoAnterior = codigoanterior;
            this.NcmEx = ncmex;
            this.Descricao = descricao;
            this.DescricaoComplementar = descricaocomplementar;
            this.SiglaUnidadeMedida = siglaunidademedida;
            this.DescricaoUnidadeMedida = descricaounidademedida;
            this.SiglaUnidadeMedidaEstoque = siglaunidademedidaestoque;
            this.DescricaoUnidadeMedidaEstoque = descricaounidademedidaestoque;
            this.FatorConversao = fatorconversao;
            // This is stored in the backing field rather than a property. TipoProdutoServico maps
            // any value other than SERVICO, including the enum's default, to "P".
            this._tipoProdutoServico = tipoprodutoservico;
            this.CodigoAnp = codigoanp;
            this.CodigoBarras = codigobarras;
            this.TipoItem = tipoitem;
            this.CodigoGeneroItem = codigogeneroitem;
            this.CodigoServicoLc116 = codigoservicolc116;
            this.AliquotaInterna = aliquotainterna;
            this.CstPisCofins = cstpiscofins;
            this.TabelaPisCofins = tabelapiscofins;
            this.ItemTabelaPisCofins = itemtabelapiscofins;
            this.CodigoEspecificadorSubstituicaoTributaria = codigoespecificadorsubstituicaotributaria;
        }
        /// <summary>
        /// Código Próprio do Produto ou Serviço
        /// </summary>
        public string CodigoProprio { get; protected set; }
        /// <summary>
        /// Código utilizado anteriormente
        /// </summary>
        public string CodigoAnterior { get; protected set; }
        /// <summary>
        /// Código da NCM Completa com EX. Esse campo deve ter 11
        /// posições. As oito primeiras de NCM e as três posições
        /// restantes de EX. Para produto tributarem Confins e
        /// PIS/PASEP não pode ser digitado Código 00 na posição
        /// do EX.
        /// </summary>
        public string NcmEx { get; protected set; }
        /// <summary>
        /// Descrição
        /// </summary>
        public string Descricao { get; protected set; }
        /// <summary>
        /// Descrição Complementar
        /// </summary>
        public string DescricaoComplementar { get; protected set; }
        /// <summary>
        /// Sigla da Unidade Controlada pela Receita Federal.
        /// ( http://receita.gov.br/PJ/Vendas_Varejo/UNIDMED.PDF )
        /// </summary>
        public string SiglaUnidadeMedida { get; protected set; }
        /// <summary>
        /// Descrição da Unidade Controlada pela Receita Federal.
        /// ( http://receita.gov.br/PJ/Vendas_Varejo/UNIDMED.PDF )
        /// </summary>
        public string DescricaoUnidadeMedida { get; protected set; }
        /// <summary>
        /// Sigla da Unidade de Estoque do Produto,
        /// campo pode ser preenchido somente com caracteres maiúsculos
        /// </summary>
        public string SiglaUnidadeMedidaEstoque { get; protected set; }
        /// <summary>
        /// Descrição da Unidade de Estoque do Produto
        /// </summary>
        public string DescricaoUnidadeMedidaEstoque { get; protected set; }
        /// <summary>
        /// Fator de Conversão entre a Unidade de Estoque e Unidade Tributária Ex: 12,000000
        /// </summary>
        public decimal FatorConversao { get; protected set; }
        /// <summary>
        /// Código ANP do produto – utilizar conforme tabela definida pela ANP
        /// Para ser utilizado pelo Posto Revendedor
        /// https://postogasolina.com.br/codigos-de-produtos-anp-uso-obrigatorio-em-2019/
        /// </summary>
        public string CodigoAnp { get; protected set; }
        /// <summary>
        /// Código de Barras do Produto
        /// </summary>
        public string CodigoBarras { get; protected set; }
        /// <summary>
        /// Tipo do Item:
        /// 00 - Mercadoria para revenda
        /// 01 - Matéria-Prima
        /// 02 - Embalagem
        /// 03 - Produto em Processo
        /// 04 - Produto Acabado
        /// 05 - Subproduto
        /// 06 - Produto Intermediário
        /// 07 - Material de Uso e Consumo
        /// 08 - Ativo Imobilizado
        /// 09 - Serviços
        /// 10 - Outros insumos
        /// 99 – Outras
        ///
        /// 3 e 12 não é obrigatório
        /// </summary>
        public int TipoItem { get; protected set; }
        /// <summary>
        /// Código do Gênero do Item do Serviço – Campo obrigatório para empresas serviço
        /// </summary>
        public string CodigoGeneroItem { get; protected set; }
        /// <summary>
        /// Código do Serviço da Lista da LC116 – com 4 posições – Campo obrigatório para empresas de serviço
        /// </summary>
        public string CodigoServicoLc116 { get; protected set; }
        /// <summary>
        /// Alíquota Interna Antecipada do Parágrafo 12 do RICMS/97, seção V,
        /// para Navilouças e Eletrodomesticos
        /// Aliquota Efetiva = (Valor Unitário Mercadoria * Alíquota Interna /100*margem) / Valor Unitário X 100
        /// O calculo descrito acima será feito automaticamente pelo sistema
        /// </summary>
        public decimal AliquotaInterna { get; protected set; }
        /// <summary>
        /// Define o CST de PIS que será utilizado para o produto, para mais informações
        /// Sugerimos ler o manual do usuário de CADASTRO DE PRODUTO PARA ACRESCENTAR O CST NO ARQUIVO FORTESFISCAL.pdf
        /// 0-Nula - Será usado o CST informado no cadastro da operação de saída dos documentos fiscais.
        /// 1 - Tributada - Sempre será usado o CST informado dos PIS e COFINS do produto no registro 04211 e 04311, esse valor irá sobrescrever o CST informado no cadastro de operação.
        /// 2 - Isenta - Sempre será usado o CST informado dos PIS e COFINS do produto no registro 04211 e 04311, esse valor irá sobrescrever o CST informado no cadastro de operação.
        /// 3 - Não Incidência - Será usado o CST 3 na impressão e na escrituração, esse valor irá sobrescrever o CST informado no cadastro de operação.
        /// 4 - Suspensão - Sempre será usado o CST informado dos PIS e COFINS do produto no registro 04211 e 04311, esse valor irá sobrescrever o CST informado no cadastro de operação.
        /// </summary>
        public string CstPisCofins { get; protected set; }
        /// <summary>
        /// Indica se o produto irá utilizar a tabela de alíquotas nos registros 04211 e 04311(Somente em documentos fiscais que utilizam CST de PIS e COFINS do cadastro do produto).
        /// Parâmetro usado apenas quando está parametrizado no parâmetro "desconsiderar_pis_cofins_produto"
        /// N-Não usar
        /// S- Usar
        /// </summary>
        public string TabelaPisCofins { get; protected set; }
        /// <summary>
        /// Indica o item da tabela de alíquotas de PIS e COFINS que será aplicada, para ver as alíquotas de cada código da tabela
        /// utilize o relatório "Tabela de alíquotas de PIS e COFINS" que fica nos relatórios gerenciais.
        /// </summary>
        public string ItemTabelaPisCofins { get; protected set; }
        /// <summary>
        /// campo depreciado
        /// Código Especificador do CEST
        /// </summary>
        public string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }

        /// <summary>
        /// Cria uma nova instância de RegistroItem
        /// </summary>
        public static T Criar()
        {
            // The new() constraint lets Criar build the subclass without arguments. Every field
            // starts as null or zero until a Com... call sets it.
            return new T();
        }

        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoProprio}
        /// </summary>
        public T ComCodigoProprio(string codigoproprio)
        {
            // Like every Com... method, this assigns on the current instance and then returns
            // whatever the subclass's Build produces. The caller's original object is changed too.
            this.CodigoProprio = codigoproprio;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoAnterior}
        /// </summary>
        public T ComCodigoAnterior(string codigoanterior)
        {
            this.CodigoAnterior = codigoanterior;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {NcmEx}
        /// </summary>
        public T ComNcmEx(string ncmex)
        {
            this.NcmEx = ncmex;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {Descricao}
        /// </summary>
        public T ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {DescricaoComplementar}
        /// </summary>
        public T ComDescricaoComplementar(string descricaocomplementar)
        {
            this.DescricaoComplementar = descricaocomplementar;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {SiglaUnidadeMedida}
        /// </summary>
        public T ComSiglaUnidadeMedida(string siglaunidademedida)
        {
            this.SiglaUnidadeMedida = siglaunidademedida;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {DescricaoUnidadeMedida}
        /// </summary>
        public T ComDescricaoUnidadeMedida(string descricaounidademedida)
        {
            this.DescricaoUnidadeMedida = descricaounidademedida;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {SiglaUnidadeMedidaEstoque}
        /// </summary>
        public T ComSiglaUnidadeMedidaEstoque(string siglaunidademedidaestoque)
        {
            this.SiglaUnidadeMedidaEstoque = siglaunidademedidaestoque;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {DescricaoUnidadeMedidaEstoque}
        /// </summary>
        public T ComDescricaoUnidadeMedidaEstoque(string descricaounidademedidaestoque)
        {
            this.DescricaoUnidadeMedidaEstoque = descricaounidademedidaestoque;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {FatorConversao}
        /// </summary>
        public T ComFatorConversao(decimal fatorconversao)
        {
            this.FatorConversao = fatorconversao;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {TipoProdutoServico}
        /// </summary>
        public T ComTipoProdutoServico(Enum.TipoProdutoServico tipoprodutoservico)
        {
            // Only SERVICO turns into "S" in the line. Any other member of the enum is written as
            // "P".
            this._tipoProdutoServico = tipoprodutoservico;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoAnp}
        /// </summary>
        public T ComCodigoAnp(string codigoanp)
        {
            this.CodigoAnp = codigoanp;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoBarras}
        /// </summary>
        public T ComCodigoBarras(string codigobarras)
        {
            this.CodigoBarras = codigobarras;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {TipoItem}
        /// </summary>
        public T ComTipoItem(int tipoitem)
        {
            this.TipoItem = tipoitem;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoGeneroItem}
        /// </summary>
        public T ComCodigoGeneroItem(string codigogeneroitem)
        {
            this.CodigoGeneroItem = codigogeneroitem;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoServicoLc116}
        /// </summary>
        public T ComCodigoServicoLc116(string codigoservicolc116)
        {
            this.CodigoServicoLc116 = codigoservicolc116;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {AliquotaInterna}
        /// </summary>
        public T ComAliquotaInterna(decimal aliquotainterna)
        {
            this.AliquotaInterna = aliquotainterna;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CstPisCofins}
        /// </summary>
        public T ComCstPisCofins(string cstpiscofins)
        {
            this.CstPisCofins = cstpiscofins;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {TabelaPisCofins}
        /// </summary>
        public T ComTabelaPisCofins(string tabelapiscofins)
        {
            this.TabelaPisCofins = tabelapiscofins;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {ItemTabelaPisCofins}
        /// </summary>
        public T ComItemTabelaPisCofins(string itemtabelapiscofins)
        {
            this.ItemTabelaPisCofins = itemtabelapiscofins;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroItem já com o {CodigoEspecificadorSubstituicaoTributaria}
        /// </summary>
        public T ComCodigoEspecificadorSubstituicaoTributaria(string codigoespecificadorsubstituicaotributaria)
        {
            this.CodigoEspecificadorSubstituicaoTributaria = codigoespecificadorsubstituicaotributaria;
            return this.Build();
        }
        /// <summary>
        /// Cria a linha baseada nos atributos
        /// </summary>
        public string ObterLinha()
        {
            // The widths here define the item line layout. Description is 50 positions, the
            // complement is 30, and NCM with EX is 11. The conversion factor is written with 6
            // decimals in 15 positions, and the internal rate with 2 decimals in 4 positions.
            // ItemTabelaPisCofins is the only field passed with the extra false argument. The
            // trailing empty 11-position field keeps the field count of the record fixed.
            return string.Empty
                    + this.Tipo
                    + Formatos.FormatarAlfanumerico(this.CodigoProprio, 14)
                    + Formatos.FormatarAlfanumerico(this.CodigoAnterior, 14)
                    + Formatos.FormatarAlfanumerico(this.NcmEx, 11)
                    + Formatos.FormatarAlfanumerico(this.Descricao, 50)
                    + Formatos.FormatarAlfanumerico(this.DescricaoComplementar, 30)
                    + Formatos.FormatarAlfanumerico(this.SiglaUnidadeMedida, 10)
                    + Formatos.FormatarAlfanumerico(this.DescricaoUnidadeMedida, 20)
                    + Formatos.FormatarAlfanumerico(this.SiglaUnidadeMedidaEstoque, 10)
                    + Formatos.FormatarAlfanumerico(this.DescricaoUnidadeMedidaEstoque, 10)
                    + Formatos.FormatarNumerico(this.FatorConversao, 6, 15)
                    + Formatos.FormatarAlfanumerico(this.TipoProdutoServico, 1)
                    + Formatos.FormatarAlfanumerico(this.CodigoAnp, 9)
                    + Formatos.FormatarAlfanumerico(this.CodigoBarras, 14)
                    + Formatos.FormatarNumerico(this.TipoItem, 2)
                    + Formatos.FormatarAlfanumerico(this.CodigoGeneroItem, 2)
                    + Formatos.FormatarAlfanumerico(this.CodigoServicoLc116, 4)
                    + Formatos.FormatarNumerico(this.AliquotaInterna, 2, 4)
                    + Formatos.FormatarAlfanumerico(this.CstPisCofins, 2)
                    + Formatos.FormatarAlfanumerico(this.TabelaPisCofins, 1)
                    + Formatos.FormatarAlfanumerico(this.ItemTabelaPisCofins, 3, false)
                    + Formatos.FormatarAlfanumerico(this.CodigoEspecificadorSubstituicaoTributaria, 7)
                    + Formatos.FormatarAlfanumerico("", 11);
        }


    }
}
