/*
 * Represents the header record of an electronic fiscal coupon, tagged "CPE", with its identity,
 * totals, federal tax bases, withholdings and the collections of child records that belong to it.
 * It uses the same fluent builder as the sibling records: Criar gives an empty instance, and every
 * Com method stores one value on the current instance and returns a full copy made by Build. Many
 * output properties depend on Cancelado, blanking totals and flags for a cancelled coupon.
 * ObterLinha writes only the header fields in fixed order through Formatos; the child collections
 * and Fcp are carried but not serialized here.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Cpe : Interfaces.IRegistro
    {
        /// <summary>
        /// These private values are exposed only through derived properties, which turn them into
        /// strings or hide them when the coupon is cancelled or the amount is zero.
        /// </summary>
        private int _destinatario;
        private decimal _valorTotal;
        private decimal _totalServicoIss;
        private bool _issRetido;
        private decimal _troco;
        private decimal _receitaTributavelCofins;
        private decimal _receitaTributavelPis;
        private decimal _substituicao;

        private decimal _outrasDespesas;

        private decimal _descontos;

        #region [ Construtores ]

        /// <summary>
        /// Only reachable through Criar. Data defaults to DateTime.MinValue, amounts to 0, flags to
        /// false, and strings and collections to null.
        /// </summary>
        private Cpe()
        { }

        /// <summary>
        /// Called only from Build. Its 40 parameters are positional and many share a type, so this
        /// list, the argument list in Build and the assignments below must stay aligned. A swapped
        /// pair compiles and silently moves values between columns.
        /// </summary>
        private Cpe(
            string estabelecimento,
            DateTime data,
            string chaveeletronica,
            string numeroserieecf,
            string numero,
            bool cancelado,
            int destinatario,
            decimal valortotal,
            decimal descontos,
            decimal outrasdespesas,
            decimal substituicao,
            decimal acrescimo,
            decimal troco,
            decimal receitatributavelcofins,
            decimal receitatributavelpis,
            decimal receitatributavelcsl1,
            decimal receitatributavelcsl2,
            decimal receitatributavelirpj1,
            decimal receitatributavelirpj2,
            decimal receitatributavelirpj3,
            decimal receitatributavelirpj4,
            string fatura,
            string observacao,
            string codigocontabil,
            string informacoesadicionais,
            decimal totalservicoiss,
            decimal cofinsretidofonte,
            decimal pisretidofonte,
            decimal cslretidofonte,
            decimal irpjretidofonte,
            decimal inssretidofonte,
            bool issretido,
            IEnumerable<Pce> pce,
            IEnumerable<Cfi> cfi,
            IEnumerable<Ocf> ocf,
            IEnumerable<Fpc> fpc,
            Fcp fcp,
            IEnumerable<Prt> prt,
            IEnumerable<Sce> sce,
            IEnumerable<Tce> tce)
        {
            this.Estabelecimento = estabelecimento;
            this.Data = data;
            this.ChaveEletronica = chaveeletronica;
            this.NumeroSerieEcf = numeroserieecf;
            this.Numero = numero;
            this.Cancelado = cancelado;
            this._destinatario = destinatario;
            this._valorTotal = valortotal;
            this._descontos = descontos;
            this._outrasDespesas = outrasdespesas;
            this._substituicao = substituicao;
            this.Acrescimo = acrescimo;
            this._troco = troco;
            this._receitaTributavelCofins = receitatributavelcofins;
            this._receitaTributavelPis = receitatributavelpis;
            this.ReceitaTributavelCsl1 = receitatributavelcsl1;
            this.ReceitaTributavelCsl2 = receitatributavelcsl2;
            this.ReceitaTributavelIrpj1 = receitatributavelirpj1;
            this.ReceitaTributavelIrpj2 = receitatributavelirpj2;
            this.ReceitaTributavelIrpj3 = receitatributavelirpj3;
            this.ReceitaTributavelIrpj4 = receitatributavelirpj4;
            this.Fatura = fatura;
            this.Observacao = observacao;
            this.CodigoContabil = codigocontabil;
            this.InformacoesAdicionais = informacoesadicionais;
            this._totalServicoIss = totalservicoiss;
            this.CofinsRetidoFonte = cofinsretidofonte;
            this.PisRetidoFonte = pisretidofonte;
            this.CslRetidoFonte = cslretidofonte;
            this.IrpjRetidoFonte = irpjretidofonte;
            this.InssRetidoFonte = inssretidofonte;
            this._issRetido = issretido;
            // Collections are stored by reference, so every copy made by Build points to the same
            // sequences that were handed to the Com methods.
            this.Pce = pce;
            this.Cfi = cfi;
            this.Ocf = ocf;
            this.Fpc = fpc;
            this.Fcp = fcp;
            this.Prt = prt;
            this.Sce = sce;
            this.Tce = tce;
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// <para>Identificador do registro</para>
        /// </summary>
        public string Tipo
        {
            // Fixed tag that opens every header line.
            get { return "CPE"; }
        }

        /// <summary>
        /// <para>Código da empresa no grupo empresarial</para>
        /// </summary>
        public string Estabelecimento { get; protected set; }

        /// <summary>
        /// <para>Data</para>
        /// </summary>
        public DateTime Data { get; protected set; }

        /// <summary>
        /// <para>Chave eletrônica</para>
        /// </summary>
        public string ChaveEletronica { get; protected set; }

        /// <summary>
        /// <para>Número de série do ECF</para>
        /// </summary>
        public string NumeroSerieEcf { get; protected set; }

        /// <summary>
        /// <para>Número do documento</para>
        /// </summary>
        public string Numero { get; protected set; }

        /// <summary>
        /// <para>Situação do Cupom</para>
        /// </summary>
        public string Situacao
        {
            // Status column: "2" when cancelled and "0" otherwise; no other value is produced.
            get { return Cancelado ? "2" : "0"; }
        }

        /// <summary>
        /// <para>Representação da condicao do cupom</para>
        /// true indica cancelado
        /// </summary>
        public bool Cancelado { get; protected set; }

        /// <summary>
        /// <para>Destinatario do orçamento</para>
        /// 0 = Nao Identificado, 1= Com Cpf, 2= Com CNPJ
        /// Preenchido caso cupom nao esteja cancelado
        /// </summary>
        public string Destinatario
        {
            // Any integer given to ComDestinatario is written as is; only cancellation blanks it.
            get { return Cancelado ? string.Empty : _destinatario.ToString(); }
        }

        /// <summary>
        /// <para>Valor Total</para>
        /// Preenchido caso cupom nao esteja cancelado
        /// </summary>
        public string ValorTotal
        {
            // Null rather than empty for a cancelled coupon. Otherwise the text comes from
            // Formatos.DecimalToString with 2, and ObterLinha then passes it through
            // FormatarAlfanumerico with width 15.
            get { return Cancelado ? null : Formatos.DecimalToString(_valorTotal, 2); }
        }

        /// <summary>
        /// <para>Descontos</para>
        /// </summary>
        public string Descontos
        {
            // Same cancellation rule and formatting as ValorTotal. A zero discount still yields a
            // formatted value, unlike Substituicao.
            get { return Cancelado ? null : Formatos.DecimalToString(_descontos, 2); }
        }

        /// <summary>
        /// <para>Outras despesas</para>
        /// </summary>
        public string OutrasDespesas
        {
            // Unlike ValorTotal and Descontos, this uses the invariant-culture ToString of the raw
            // decimal, so the text keeps the scale it was given. For example, 1.5 gives "1.5" and
            // 1.50 gives "1.50".
            get { return Cancelado ? null : _outrasDespesas.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// <para>Substituição</para>
        /// </summary>
        public string Substituicao
        {
            // Null both when cancelled and when the amount is exactly 0. FormatarAlfanumerico then
            // receives null for a zero substitution even on an open coupon.
            get { return Cancelado || _substituicao == 0 ? null : _substituicao.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// <para>Acrescimo</para>
        /// </summary>
        public decimal Acrescimo { get; protected set; }

        /// <summary>
        /// <para>Troco</para>
        /// Preenchido caso cupom nao esteja cancelado
        /// </summary>
        public decimal Troco
        {
            // A decimal rather than a string, reporting 0 change for a cancelled coupon. Build
            // reads this property rather than _troco, so a copy made while Cancelado is true
            // stores 0. Example: ComTroco(5), then ComCancelado(true), then ComCancelado(false)
            // ends with Troco 0.
            get { return Cancelado ? 0 : _troco; }
        }

        /// <summary>
        /// <para>Receita Tributável Cofins</para>
        /// </summary>
        public string ReceitaTributavelCofins
        {
            // Empty when the amount is 0; otherwise the invariant-culture text with any comma
            // turned into a dot, e.g. 1234.5 gives "1234.5". Cancellation does not blank this
            // column.
            get { return _receitaTributavelCofins != 0 ? _receitaTributavelCofins.ToString(CultureInfo.InvariantCulture).Replace(',', '.') : string.Empty; }
        }

        /// <summary>
        /// <para>Receita Tributável Pis</para>
        /// </summary>
        public string ReceitaTributavelPis
        {
            // Same rule as the COFINS base: empty on 0, otherwise invariant text, and not affected
            // by Cancelado.
            get { return _receitaTributavelPis != 0 ? _receitaTributavelPis.ToString(CultureInfo.InvariantCulture).Replace(',', '.') : string.Empty; }
        }

        /// <summary>
        /// <para>Receita Tributável Csl 1</para>
        /// </summary>
        public decimal ReceitaTributavelCsl1 { get; protected set; }

        /// <summary>
        /// <para>Receita Tributável Csl 2</para>
        /// </summary>
        public decimal ReceitaTributavelCsl2 { get; protected set; }

        /// <summary>
        /// <para>Receita Tributável Irpj 1</para>
        /// </summary>
        public decimal ReceitaTributavelIrpj1 { get; protected set; }

        /// <summary>
        /// <para>Receita Tributável Irpj 2</para>
        /// </summary>
        public decimal ReceitaTributavelIrpj2 { get; protected set; }

        /// <summary>
        /// <para>Receita Tributável Irpj 3</para>
        /// </summary>
        public decimal ReceitaTributavelIrpj3 { get; protected set; }

        /// <summary>
        /// <para>Receita Tributável Irpj 4</para>
        /// </summary>
        public decimal ReceitaTributavelIrpj4 { get; protected set; }

        /// <summary>
        /// <para>Fatura</para>
        /// </summary>
        public string Fatura { get; protected set; }

        /// <summary>
        /// <para>Observação</para>
        /// </summary>
        public string Observacao { get; protected set; }

        /// <summary>
        /// <para>Codigo Contábil</para>
        /// </summary>
        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// <para>Informações Adicionais</para>
        /// </summary>
        public string InformacoesAdicionais { get; protected set; }

        /// <summary>
        /// <para>Total Serviço Iss</para>
        /// </summary>
        public string TotalServicoIss
        {
            // Null on cancellation; otherwise formatted by Formatos.DecimalToString with 2, like
            // ValorTotal.
            get { return Cancelado ? null : Formatos.DecimalToString(_totalServicoIss, 2); }
        }

        /// <summary>
        /// <para>Cofins Retido na Fonte</para>
        /// </summary>
        public decimal CofinsRetidoFonte { get; protected set; }

        /// <summary>
        /// <para>Pis Retido na Fonte</para>
        /// </summary>
        public decimal PisRetidoFonte { get; protected set; }

        /// <summary>
        /// <para>Csl Retido na Fonte </para>
        /// </summary>
        public decimal CslRetidoFonte { get; protected set; }

        /// <summary>
        /// <para>Irpj Retido na Fonte </para>
        /// </summary>
        public decimal IrpjRetidoFonte { get; protected set; }

        /// <summary>
        /// <para> Inss Retido na Fonte</para>
        /// </summary>
        public decimal InssRetidoFonte { get; protected set; }

        /// <summary>
        /// <para>Iss Retido</para>
        /// </summary>
        public string IssRetido
        {
            // Yields one of three states: null when cancelled, "S" when retained, "N" otherwise.
            // The conditional operator nests to the right, so the cancellation test is applied
            // first.
            get { return Cancelado ? null : _issRetido ? "S" : "N"; }
        }

        /// <summary>
        /// <para>Prestador de Serviço Construção Civil</para>
        /// </summary>
        public string PrestadorServicosObraConstrucaoCivil
        {
            // Constant: every header line carries "0" here, and no builder method changes it.
            get { return "0"; }
        }

        /// <summary>
        /// <para>Código Cno para construção civil</para>
        /// </summary>
        public string Cno
        {
            // Constant empty string, passed to FormatarAlfanumerico with width 20 in ObterLinha.
            get { return string.Empty; }
        }

        /// <summary>
        /// <para>Registro Pce</para>
        /// </summary>
        public IEnumerable<Pce> Pce { get; protected set; }

        /// <summary>
        /// <para>Registro Cfi</para>
        /// </summary>
        public IEnumerable<Cfi> Cfi { get; protected set; }

        /// <summary>
        /// <para>Registro Ocf</para>
        /// </summary>
        public IEnumerable<Ocf> Ocf { get; protected set; }

        /// <summary>
        /// <para>Registro Fpc</para>
        /// </summary>
        public IEnumerable<Fpc> Fpc { get; protected set; }

        /// <summary>
        /// <para>Registro Fcp</para>
        /// </summary>
        public Fcp Fcp { get; protected set; }

        /// <summary>
        /// <para>Registro Prt</para>
        /// </summary>
        public IEnumerable<Prt> Prt { get; protected set; }

        /// <summary>
        /// <para>Registro Sce</para>
        /// </summary>
        public IEnumerable<Sce> Sce { get; protected set; }

        /// <summary>
        /// <para>Registro Tce</para>
        /// </summary>
        public IEnumerable<Tce> Tce { get; protected set; }

        #endregion

        #region [ Métodos Publcos ]

        /// <summary>
        /// Each term is one column, in order, and Data goes through FormatarData. String properties
        /// that return null or empty for a cancelled coupon are handed to FormatarAlfanumerico as
        /// they are, so how those blank columns look is decided by that helper.
        /// </summary>
        public string ObterLinha()
        {
            return this.Tipo +
                Formatos.FormatarAlfanumerico(this.Estabelecimento, 4) +
                Formatos.FormatarData(this.Data) +
                Formatos.FormatarAlfanumerico(this.ChaveEletronica, 44) +
                Formatos.FormatarAlfanumerico(this.NumeroSerieEcf, 9) +
                Formatos.FormatarAlfanumerico(this.Numero, 6) +
                Formatos.FormatarAlfanumerico(this.Situacao, 1) +
                Formatos.FormatarAlfanumerico(this.Destinatario, 9) +
                Formatos.FormatarAlfanumerico(this.ValorTotal, 15) +
                Formatos.FormatarAlfanumerico(this.Descontos, 15) +
                Formatos.FormatarNumerico(this._outrasDespesas, 15) +
                Formatos.FormatarAlfanumerico(this.Substituicao, 15) +
                Formatos.FormatarNumerico(this.Acrescimo, 2) +
                Formatos.FormatarNumerico(this.Troco, 2) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelCofins, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelPis, 15) +
                Formatos.FormatarNumerico(this.ReceitaTributavelCsl1, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelCsl2, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj1, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj2, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj3, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj4, 2) +
                Formatos.FormatarAlfanumerico(this.Fatura, 1) +
                Formatos.FormatarAlfanumerico(this.Observacao, 0) +
                Formatos.FormatarAlfanumerico(this.CodigoContabil, 15) +
                Formatos.FormatarAlfanumerico(this.InformacoesAdicionais, 0) +
                Formatos.FormatarAlfanumerico(this.TotalServicoIss, 15) +
                Formatos.FormatarNumerico(this.CofinsRetidoFonte, 2) +
                Formatos.FormatarNumerico(this.PisRetidoFonte, 2) +
                Formatos.FormatarNumerico(this.CslRetidoFonte, 2) +
                Formatos.FormatarNumerico(this.IrpjRetidoFonte, 2) +
                Formatos.FormatarNumerico(this.InssRetidoFonte, 2) +
                Formatos.FormatarAlfanumerico(this.IssRetido, 1) +
                Formatos.FormatarAlfanumerico(this.PrestadorServicosObraConstrucaoCivil, 1) +
                Formatos.FormatarAlfanumerico(this.Cno, 20);
        }

        #endregion

        #region [ Construtor ]

        /// <summary>
        /// Copies the state into a new Cpe. Most private values pass straight through, but Troco is
        /// read through its property, and the collections and Fcp are passed as the same
        /// references.
        /// </summary>
        protected Cpe Build()
        {
            return new Cpe
                            (
                                Estabelecimento,
                                Data,
                                ChaveEletronica,
                                NumeroSerieEcf,
                                Numero,
                                Cancelado,
                                _destinatario,
                                _valorTotal,
                                _descontos,
                                _outrasDespesas,
                                _substituicao,
                                Acrescimo,
                                Troco,
                                _receitaTributavelCofins,
                                _receitaTributavelPis,
                                ReceitaTributavelCsl1,
                                ReceitaTributavelCsl2,
                                ReceitaTributavelIrpj1,
                                ReceitaTributavelIrpj2,
                                ReceitaTributavelIrpj3,
                                ReceitaTributavelIrpj4,
                                Fatura,
                                Observacao,
                                CodigoContabil,
                                InformacoesAdicionais,
                                _totalServicoIss,
                                CofinsRetidoFonte,
                                PisRetidoFonte,
                                CslRetidoFonte,
                                IrpjRetidoFonte,
                                InssRetidoFonte,
                                _issRetido,
                                Pce,
                                Cfi,
                                Ocf,
                                Fpc,
                                Fcp,
                                Prt,
                                Sce,
                                Tce
                            );
        }

        #endregion

        #region [ Builder]

        /// <summary>
        /// Starting point of the chain, since both constructors are private. Nothing checks that
        /// any field was set, and ObterLinha works on whatever defaults remain.
        /// </summary>
        public static Cpe Criar()
        {
            return new Cpe();
        }

        /// <summary>
        /// Every Com method assigns on the current instance and then returns Build's new copy. The
        /// receiver is changed as well, and chaining carries all earlier values forward.
        /// </summary>
        public Cpe ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Cpe ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Cpe ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Cpe ComNumeroSerieEcf(string numeroserieecf)
        {
            NumeroSerieEcf = numeroserieecf;
            return Build();
        }

        public Cpe ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }

        /// <summary>
        /// Can be set before or after the amounts. Destinatario, ValorTotal, Descontos,
        /// Substituicao, TotalServicoIss and IssRetido read the flag only when the line is built;
        /// Troco is the exception, because Build freezes it at each step.
        /// </summary>
        public Cpe ComCancelado(bool cancelado)
        {
            Cancelado = cancelado;
            return Build();
        }

        public Cpe ComDestinatario(int destinatario)
        {
            _destinatario = destinatario;
            return Build();
        }

        public Cpe ComValorTotal(decimal valortotal)
        {
            _valorTotal = valortotal;
            return Build();
        }

        public Cpe ComDescontos(decimal descontos)
        {
            _descontos = descontos;
            return Build();
        }

        public Cpe ComOutrasDespesas(decimal outrasdespesas)
        {
            _outrasDespesas = outrasdespesas;
            return Build();
        }

        /// <summary>
        /// Because Substituicao returns null for 0, calling ComSubstituicao(0) and never calling it
        /// produce the same line.
        /// </summary>
        public Cpe ComSubstituicao(decimal substituicao)
        {
            _substituicao = substituicao;
            return Build();
        }

        public Cpe ComAcrescimo(decimal acrescimo)
        {
            Acrescimo = acrescimo;
            return Build();
        }

        /// <summary>
        /// The value is kept in _troco, but any later Build while the coupon is cancelled replaces
        /// it with 0.
        /// </summary>
        public Cpe ComTroco(decimal troco)
        {
            _troco = troco;
            return Build();
        }

        /// <summary>
        /// Passing 0 leaves the column empty, the same as never calling this method.
        /// </summary>
        public Cpe ComReceitaTributavelCofins(decimal receitatributavelcofins)
        {
            _receitaTributavelCofins = receitatributavelcofins;
            return Build();
        }

        public Cpe ComReceitaTributavelPis(decimal receitatributavelpis)
        {
            _receitaTributavelPis = receitatributavelpis;
            return Build();
        }

        public Cpe ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
        {
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            return Build();
        }

        public Cpe ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
        {
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            return Build();
        }

        public Cpe ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Cpe ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Cpe ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Cpe ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        /// <summary>
        /// Takes the enum rather than a string and stores the text returned by
        /// HelperEnum.RetornarDescricao. ObterLinha writes that text with width 1.
        /// </summary>
        public Cpe ComFatura(TipoFatura fatura)
        {
            Fatura = HelperEnum.RetornarDescricao(fatura);
            return Build();
        }

        public Cpe ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public Cpe ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        public Cpe ComInformacoesAdicionais(string informacoesadicionais)
        {
            InformacoesAdicionais = informacoesadicionais;
            return Build();
        }

        public Cpe ComTotalServicoIss(decimal totalservicoiss)
        {
            // Zero is still written as a formatted amount unless the coupon is cancelled.
            _totalServicoIss = totalservicoiss;
            return Build();
        }

        public Cpe ComCofinsRetidoFonte(decimal cofinsretidofonte)
        {
            CofinsRetidoFonte = cofinsretidofonte;
            return Build();
        }

        public Cpe ComPisRetidoFonte(decimal pisretidofonte)
        {
            PisRetidoFonte = pisretidofonte;
            return Build();
        }

        public Cpe ComCslRetidoFonte(decimal cslretidofonte)
        {
            CslRetidoFonte = cslretidofonte;
            return Build();
        }

        public Cpe ComIrpjRetidoFonte(decimal irpjretidofonte)
        {
            IrpjRetidoFonte = irpjretidofonte;
            return Build();
        }

        public Cpe ComInssRetidoFonte(decimal inssretidofonte)
        {
            InssRetidoFonte = inssretidofonte;
            return Build();
        }

        /// <summary>
        /// Stored as a flag. IssRetido turns it into "S" or "N" and ignores it when the coupon is
        /// cancelled.
        /// </summary>
        public Cpe ComIssRetido(bool issretido)
        {
            _issRetido = issretido;
            return Build();
        }

        /// <summary>
        /// The sequence is kept by reference and not enumerated here. A lazy sequence is therefore
        /// evaluated only when, and each time, a caller walks it.
        /// </summary>
        public Cpe ComPce(IEnumerable<Pce> pce)
        {
            Pce = pce;
            return Build();
        }

        public Cpe ComCfi(IEnumerable<Cfi> cfi)
        {
            Cfi = cfi;
            return Build();
        }

        public Cpe ComOcf(IEnumerable<Ocf> ocf)
        {
            Ocf = ocf;
            return Build();
        }

        public Cpe ComFpc(IEnumerable<Fpc> fpc)
        {
            Fpc = fpc;
            return Build();
        }

        /// <summary>
        /// Unlike the other child records, only one Fcp is held per coupon.
        /// </summary>
        public Cpe ComFcp(Fcp fcp)
        {
            Fcp = fcp;
            return Build();
        }

        public Cpe ComPrt(IEnumerable<Prt> prt)
        {
            Prt = prt;
            return Build();
        }

        public Cpe ComSce(IEnumerable<Sce> sce)
        {
            Sce = sce;
            return Build();
        }

        public Cpe ComTce(IEnumerable<Tce> tce)
        {
            Tce = tce;
            return Build();
        }

        #endregion
    }
}
