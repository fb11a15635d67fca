/*
 * Gathers everything a movement report prints: number and dates, responsible names, freight text,
 * issuer, customer and carrier, totals, notes, and the item, installment, object and animal
 * sequences. Every total is taken as given, with nothing computed here. A report is assembled from
 * Criar() through a chain of Com calls. Each call sets one value on the current instance and
 * returns a new MovimentacaoReport that Build copies with all 27 values. The copies share nested
 * objects and sequences by reference, and the starting instance also keeps every value written
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
    public class MovimentacaoReport
    {
        public long Numero { get; protected set; }

        /// <summary>
        /// This date and PrevisaoEntrega stay at DateTime.MinValue until their Com methods run, so
        /// that value means the date was not supplied.
        /// </summary>
        public DateTime DataHoraEmissao { get; protected set; } = DateTime.MinValue;

        public DateTime PrevisaoEntrega { get; protected set; } = DateTime.MinValue;

        public string VendedorResponsavelNome { get; protected set; } = string.Empty;

        public string TecnicoResponsavelNome { get; protected set; } = string.Empty;

        public string ModalidadeFreteDescricao { get; protected set; } = string.Empty;

        /// <summary>
        /// Defaults to an empty issuer from EmitenteReport.Criar(), whose own address also defaults
        /// to an empty EnderecoReport. Nested reads such as Emitente.EnderecoPrincipal.CEP
        /// therefore work without null checks when no issuer was set.
        /// </summary>
        public EmitenteReport Emitente { get; protected set; } = EmitenteReport.Criar();

        public PessoaReport Pessoa { get; protected set; } = PessoaReport.Criar();

        public PessoaReport Transportadora { get; protected set; } = PessoaReport.Criar();

        /// <summary>
        /// Stored as passed to ComNumeroItensNaoCancelados and never derived from Itens. The same
        /// holds for SomaQuantidadesItensNaoCancelados and every Total property below.
        /// </summary>
        public int NumeroItensNaoCancelados { get; protected set; }

        public decimal SomaQuantidadesItensNaoCancelados { get; protected set; }

        public decimal TotalPesoBruto { get; protected set; }

        public decimal TotalPesoLiquido { get; protected set; }

        public decimal TotalProdutos { get; protected set; }

        public decimal TotalServicos { get; protected set; }

        public decimal TotalIPI { get; protected set; }

        public decimal TotalFrete { get; protected set; }

        public decimal TotalDescontos { get; protected set; }

        public decimal TotalSeguro { get; protected set; }

        public decimal TotalOutrasDespesas { get; protected set; }

        /// <summary>
        /// Not recomputed from the other totals: TotalProdutos 100, TotalFrete 10 and
        /// TotalDescontos 5 leave TotalLiquido at 0 unless ComTotalLiquido supplies a value.
        /// </summary>
        public decimal TotalLiquido { get; protected set; }

        public string Observacoes { get; protected set; } = string.Empty;

        /// <summary>
        /// The four sequences start as Enumerable.Empty so a report can enumerate them without null
        /// checks. Their Com methods store the caller's sequence as is, so a deferred LINQ query
        /// passed in runs again each time the report enumerates it.
        /// </summary>
        public IEnumerable<ItemMovimentacaoReport> Itens { get; protected set; } = Enumerable.Empty<ItemMovimentacaoReport>();

        public IEnumerable<DadosParcelaReport> Parcelas { get; protected set; } = Enumerable.Empty<DadosParcelaReport>();

        public IEnumerable<ObjetoMovimentacaoReport> Objetos { get; protected set; } = Enumerable.Empty<ObjetoMovimentacaoReport>();

        public IEnumerable<AnimalMovimentacaoReport> Animais { get; protected set; } = Enumerable.Empty<AnimalMovimentacaoReport>();
        
        /// <summary>
        /// Unlike the other strings this has no initializer, so it stays null until
        /// ComFormaPagamentoDescricao is called.
        /// </summary>
        public string FormaPagamentoDescricao { get; protected set; }

        private MovimentacaoReport()
        {

        }

        /// <summary>
        /// Takes all 27 values by position, and Build must list them in exactly this order. Many
        /// neighbours share a type, such as the run of decimal totals, so a misplaced argument
        /// would compile and print under the wrong label.
        /// </summary>
        private MovimentacaoReport(long numero, DateTime datahoraemissao, DateTime previsaoentrega,string vendedorresponsavelnome,string tecnicoResponsavelNome, string modalidadefretedescricao, EmitenteReport emitente, PessoaReport pessoa, PessoaReport transportadora, int numeroitensnaocancelados, decimal somaquantidadesitensnaocancelados, decimal totalpesobruto, decimal totalpesoliquido, decimal totalprodutos, decimal totalservicos, decimal totalipi, decimal totalfrete, decimal totaldescontos, decimal totalseguro, decimal totaloutrasdespesas, decimal totalliquido, string observacoes, IEnumerable<ItemMovimentacaoReport> itens, IEnumerable<DadosParcelaReport> parcelas, IEnumerable<ObjetoMovimentacaoReport> objetos, IEnumerable<AnimalMovimentacaoReport> animais, string formaPagamentoDescricao)
        {
            Numero = numero;
            DataHoraEmissao = datahoraemissao;
            PrevisaoEntrega = previsaoentrega;
            VendedorResponsavelNome = vendedorresponsavelnome;
            TecnicoResponsavelNome = tecnicoResponsavelNome;
            ModalidadeFreteDescricao = modalidadefretedescricao;
            Emitente = emitente;
            Pessoa = pessoa;
            Transportadora = transportadora;
            NumeroItensNaoCancelados = numeroitensnaocancelados;
            SomaQuantidadesItensNaoCancelados = somaquantidadesitensnaocancelados;
            TotalPesoBruto = totalpesobruto;
            TotalPesoLiquido = totalpesoliquido;
            TotalProdutos = totalprodutos;
            TotalServicos = totalservicos;
            TotalIPI = totalipi;
            TotalFrete = totalfrete;
            TotalDescontos = totaldescontos;
            TotalSeguro = totalseguro;
            TotalOutrasDespesas = totaloutrasdespesas;
            TotalLiquido = totalliquido;
            Observacoes = observacoes;
            Itens = itens;
            Parcelas = parcelas;
            Objetos = objetos;
            Animais = animais;
            FormaPagamentoDescricao = formaPagamentoDescricao;
        }

        /// <summary>
        /// Copies every property into a new instance. Nested report objects and sequences are
        /// passed by reference, so the copy and the original share them.
        /// </summary>
        protected MovimentacaoReport Build()
            => new MovimentacaoReport(Numero, DataHoraEmissao, PrevisaoEntrega, VendedorResponsavelNome, TecnicoResponsavelNome, ModalidadeFreteDescricao, Emitente, Pessoa, Transportadora, NumeroItensNaoCancelados, SomaQuantidadesItensNaoCancelados,
                                     TotalPesoBruto, TotalPesoLiquido, TotalProdutos, TotalServicos, TotalIPI, TotalFrete, TotalDescontos, TotalSeguro, TotalOutrasDespesas, TotalLiquido, Observacoes, Itens, Parcelas, Objetos,Animais, FormaPagamentoDescricao);

        /// <summary>
        /// Returns the default-valued report that every Com chain starts from.
        /// </summary>
        public static MovimentacaoReport Criar()
            => new MovimentacaoReport();

        /// <summary>
        /// Like every Com method below, this assigns on the receiving instance and then returns
        /// Build(). Discarding the return value still leaves the change on the receiver.
        /// </summary>
        public MovimentacaoReport ComNumero(long numero)
        {
            Numero = numero;
            return Build();
        }
        public MovimentacaoReport ComDataHoraEmissao(DateTime datahoraemissao)
        {
            DataHoraEmissao = datahoraemissao;
            return Build();
        }
        public MovimentacaoReport ComPrevisaoEntrega(DateTime previsaoentrega)
        {
            PrevisaoEntrega = previsaoentrega;
            return Build();
        }
        
        /// <summary>
        /// The order of Com calls does not matter, since each writes its own property; calling the
        /// same method twice keeps the last value.
        /// </summary>
        public MovimentacaoReport ComTecnicoResponsavelNome(string tecnicoResonsavelNome)
        {
            TecnicoResponsavelNome = tecnicoResonsavelNome;
            return Build();
        }
        public MovimentacaoReport ComVendedorResponsavelNome(string vendedorresponsavelnome)
        {
            VendedorResponsavelNome = vendedorresponsavelnome;
            return Build();
        }
        public MovimentacaoReport ComModalidadeFreteDescricao(string modalidadefretedescricao)
        {
            ModalidadeFreteDescricao = modalidadefretedescricao;
            return Build();
        }
        /// <summary>
        /// Stores the caller's EmitenteReport reference as is, and a null argument replaces the
        /// empty default with null.
        /// </summary>
        public MovimentacaoReport ComEmitente(EmitenteReport emitente)
        {
            Emitente = emitente;
            return Build();
        }
        public MovimentacaoReport ComPessoa(PessoaReport pessoa)
        {
            Pessoa = pessoa;
            return Build();
        }
        public MovimentacaoReport ComTransportadora(PessoaReport transportadora)
        {
            Transportadora = transportadora;
            return Build();
        }
        public MovimentacaoReport ComNumeroItensNaoCancelados(int numeroitensnaocancelados)
        {
            NumeroItensNaoCancelados = numeroitensnaocancelados;
            return Build();
        }
        public MovimentacaoReport ComSomaQuantidadesItensNaoCancelados(decimal somaquantidadesitensnaocancelados)
        {
            SomaQuantidadesItensNaoCancelados = somaquantidadesitensnaocancelados;
            return Build();
        }
        public MovimentacaoReport ComTotalPesoBruto(decimal totalpesobruto)
        {
            TotalPesoBruto = totalpesobruto;
            return Build();
        }
        public MovimentacaoReport ComTotalPesoLiquido(decimal totalpesoliquido)
        {
            TotalPesoLiquido = totalpesoliquido;
            return Build();
        }
        public MovimentacaoReport ComTotalProdutos(decimal totalprodutos)
        {
            TotalProdutos = totalprodutos;
            return Build();
        }
        public MovimentacaoReport ComTotalServicos(decimal totalservicos)
        {
            TotalServicos = totalservicos;
            return Build();
        }
        public MovimentacaoReport ComTotalIPI(decimal totalipi)
        {
            TotalIPI = totalipi;
            return Build();
        }
        public MovimentacaoReport ComTotalFrete(decimal totalfrete)
        {
            TotalFrete = totalfrete;
            return Build();
        }
        public MovimentacaoReport ComTotalDescontos(decimal totaldescontos)
        {
            TotalDescontos = totaldescontos;
            return Build();
        }
        public MovimentacaoReport ComTotalSeguro(decimal totalseguro)
        {
            TotalSeguro = totalseguro;
            return Build();
        }
        public MovimentacaoReport ComTotalOutrasDespesas(decimal totaloutrasdespesas)
        {
            TotalOutrasDespesas = totaloutrasdespesas;
            return Build();
        }
        public MovimentacaoReport ComTotalLiquido(decimal totalliquido)
        {
            TotalLiquido = totalliquido;
            return Build();
        }
        public MovimentacaoReport ComObservacoes(string observacoes)
        {
            Observacoes = observacoes;
            return Build();
        }
        /// <summary>
        /// Replacing Itens does not update NumeroItensNaoCancelados or
        /// SomaQuantidadesItensNaoCancelados, which need their own Com calls.
        /// </summary>
        public MovimentacaoReport ComItens(IEnumerable<ItemMovimentacaoReport> itens)
        {
            Itens = itens;
            return Build();
        }
        /// <summary>
        /// Stores the caller's sequence reference directly, and null replaces the Enumerable.Empty
        /// default.
        /// </summary>
        public MovimentacaoReport ComParcelas(IEnumerable<DadosParcelaReport> parcelas)
        {
            Parcelas = parcelas;
            return Build();
        }
        public MovimentacaoReport ComObjetos(IEnumerable<ObjetoMovimentacaoReport> objetos)
        {
            Objetos = objetos;
            return Build();
        }
        public MovimentacaoReport ComAnimais(IEnumerable<AnimalMovimentacaoReport> animais)
        {
            Animais = animais;
            return Build();
        }
        public MovimentacaoReport ComFormaPagamentoDescricao(string formaPagamentoDescricao)
        {
            FormaPagamentoDescricao = formaPagamentoDescricao;
            return Build();
        }
    }
}
