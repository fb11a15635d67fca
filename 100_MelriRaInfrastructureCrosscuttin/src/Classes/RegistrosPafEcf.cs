/*
 * Gathers records of many kinds into typed lists, sorts each kind before storing it, and turns
 * single records into text lines. Callers pass a mixed sequence of IRegistro to Adicionar, which
 * splits it by interface with OfType. Each slice goes to a private method that orders it, or for
 * A2 first groups and totals it, and then appends it to the matching public list. The date range
 * given to the constructor is stamped onto R01 records. Salvar hands this instance to the
 * inherited VarrerObjeto, and Arquivar appends the Layout text of one record to ConteudoDoArquivo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistrosPafEcf : PafEcfDefault
    {
        /// <summary>
        /// Start and end of the period, kept only so that AdicionarColecaoRegistroR01 can apply
        /// them to every R01 record it stores.
        /// </summary>
        private readonly DateTime _dataInicial;
        private readonly DateTime _dataFinal;

        public RegistrosPafEcf(DateTime dataInicial, DateTime dataFinal)
        {
            _dataInicial = dataInicial;
            _dataFinal = dataFinal;

            // Every list starts empty rather than null, so Adicionar can call AddRange right away
            // and an instance with no records still exposes empty collections.
            ConteudoDoArquivo = new List<string>();

            // U1 is the one kind held as a single object rather than a list; it is created here
            // and Adicionar never replaces it.
            RegistroU1 = new RegistroU1();
            RegistroA2 = new List<IRegistroA2>();
            RegistroP2 = new List<IRegistroP2>();
            RegistroE2 = new List<IRegistroE2>();
            RegistroE3 = new List<IRegistroE3>();

            RegistroD2 = new List<IRegistroD2>();
            RegistroD3 = new List<IRegistroD3>();
            RegistroD4 = new List<IRegistroD4>();

            RegistroB2 = new List<IRegistroB2>();
            RegistroC2 = new List<IRegistroC2>();

            RegistroS2 = new List<IRegistroS2>();
            RegistroS3 = new List<IRegistroS3>();

            RegistroR01 = new List<IRegistroR01>();
            RegistroR02 = new List<IRegistroR02>();
            RegistroR03 = new List<IRegistroR03>();
            RegistroR04 = new List<IRegistroR04>();
            RegistroR05 = new List<IRegistroR05>();
            RegistroR06 = new List<IRegistroR06>();
            RegistroR07 = new List<IRegistroR07>();

            RegistroJ1 = new List<IRegistroJ1>();
            RegistroJ2 = new List<IRegistroJ2>();
        }

        /// <summary>
        /// Passes this whole instance, with all its filled lists, to the inherited VarrerObjeto, so
        /// fill the lists through Adicionar before calling it.
        /// </summary>
        public override void Salvar()
        {
            VarrerObjeto(this);
        }

        /// <summary>
        /// Each call adds one line, the record's Layout output, to the end of ConteudoDoArquivo, so
        /// lines appear in the order Arquivar is called.
        /// </summary>
        public override void Arquivar(IRegistro registro)
        {
            ConteudoDoArquivo.Add(registro.Layout());
        }

        /// <summary>
        /// The list properties are get-only, but the lists can still change, and Adicionar only
        /// ever appends to them; nothing here clears them.
        /// </summary>
        public IRegistroU1 RegistroU1 { get; private set; }
        public List<IRegistroA2> RegistroA2 { get; }
        public List<IRegistroP2> RegistroP2 { get; }
        public List<IRegistroE2> RegistroE2 { get; }
        public List<IRegistroE3> RegistroE3 { get; }
        public List<IRegistroD2> RegistroD2 { get; }
        public List<IRegistroD3> RegistroD3 { get; }
        public List<IRegistroD4> RegistroD4 { get; }
        public List<IRegistroB2> RegistroB2 { get; }
        public List<IRegistroC2> RegistroC2 { get; }
        public List<IRegistroS2> RegistroS2 { get; }
        public List<IRegistroS3> RegistroS3 { get; }
        public List<IRegistroR01> RegistroR01 { get; }
        public List<IRegistroR02> RegistroR02 { get; }
        public List<IRegistroR03> RegistroR03 { get; }
        public List<IRegistroR04> RegistroR04 { get; }
        public List<IRegistroR05> RegistroR05 { get; }
        public List<IRegistroR06> RegistroR06 { get; }
        public List<IRegistroR07> RegistroR07 { get; }
        public List<IRegistroJ1> RegistroJ1 { get; }
        public List<IRegistroJ2> RegistroJ2 { get; }

        /// <summary>
        /// A2 records are merged before storing. Records sharing date, payment method and document
        /// type become one record whose value is the sum of their values. Merged records whose
        /// total is zero or negative are dropped, and the rest are ordered by calendar day, then
        /// payment method, then document type.
        /// </summary>
        private void AdicionarColecaoRegistroA2(IEnumerable<IRegistroA2> registrosA2)
        {
            // The NFC-e grouping is chosen only when IsExactlyObject<RegistroA2PafNfce> holds for
            // every item; an empty input also takes this branch, because All is true on an empty
            // sequence, and it yields nothing. In the other branch OfType<RegistroA2> keeps only
            // items of that type, so other A2 types in a mixed batch are not grouped there.
            var novosRegistrosA2 = registrosA2.All(registro => registro.IsExactlyObject<RegistroA2PafNfce>()) ? AgruparRegistrosA2PafNfce(registrosA2.OfType<RegistroA2PafNfce>()) :
                AgruparRegistrosA2PafEcf(registrosA2.OfType<RegistroA2>());

            // The grouping key holds the full Data value, time included, but sorting uses
            // Data.Date. For example, two groups on the same day with different times stay
            // separate and are placed by payment method and document type within that day.
            RegistroA2.AddRange(novosRegistrosA2
                .Where(a2 => a2.Valor > 0)
                .OrderBy(data => data.Data.Date)
                .ThenBy(meioDePagamento => meioDePagamento.MeioDePagamento)
                .ThenBy(codigoDoTipoDoDocumento => codigoDoTipoDoDocumento.TipoDoDocumento)
                .ToList());
        }

        /// <summary>
        /// Example: three RegistroA2 items with the same Data, payment method and document type and
        /// values 10, 5 and -2 become one record worth 13. Its ChaveValida is true only if all
        /// three had ChaveValida true.
        /// </summary>
        private static IEnumerable<IRegistroA2> AgruparRegistrosA2PafEcf(IEnumerable<RegistroA2> registrosA2)
        {
            // The key is an anonymous type, so two records fall into one group only when all three
            // members are equal by value.
            return registrosA2.GroupBy(r => new
                {     
                    r.Data,
                    r.MeioDePagamento,
                    CodigoDoTipoDoDocumento = r.TipoDoDocumento
                },
                (key, lista) => MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistroA2.Criar()
                    .ComData(key.Data)
                    .ComMeioPagamento(key.MeioDePagamento)
                    .ComTipoDocumento(key.CodigoDoTipoDoDocumento)
                    .ComValor(lista.Sum(x => x.ObterValor()))
                    .SetarChaveValida(lista.All(x => x.ChaveValida)) as IRegistroA2);
        }

        /// <summary>
        /// Same grouping and totals as AgruparRegistrosA2PafEcf, but it builds RegistroA2PafNfce
        /// results, whose builder methods carry slightly different names.
        /// </summary>
        private static IEnumerable<IRegistroA2> AgruparRegistrosA2PafNfce(IEnumerable<RegistroA2PafNfce> registrosA2)
        {
            return registrosA2.GroupBy(r => new
                {
                    r.Data,
                    r.MeioDePagamento,
                    CodigoDoTipoDoDocumento = r.TipoDoDocumento
                },
                (key, lista) => RegistroA2PafNfce.Criar()
                    .ComData(key.Data)
                    .ComMeioDePagamento(key.MeioDePagamento)
                    .ComTipoDoDocumento(key.CodigoDoTipoDoDocumento)
                    .ComValor(lista.Sum(x => x.ObterValor()))
                    .SetarChaveValida(lista.All(x => x.ChaveValida)) as IRegistroA2);
        }

        /// <summary>
        /// Orders P2 records by Codigo before they are appended. OrderBy is a stable sort, so
        /// records with equal codes keep their input order. That holds for every sort in this
        /// class.
        /// </summary>
        private void AdicionarColecaoRegistroP2(IEnumerable<IRegistroP2> registrosP2)
        {
            RegistroP2.AddRange(registrosP2
                .OrderBy(codigo => codigo.Codigo)
                .ToList());
        }

        /// <summary>
        /// Orders E2 records by product code before appending.
        /// </summary>
        private void AdicionarColecaoRegistroE2(IEnumerable<IRegistroE2> registrosE2)
        {
            RegistroE2.AddRange(registrosE2
                .OrderBy(codigoDaMercadoriaOuProduto => codigoDaMercadoriaOuProduto.CodigoDaMercadoriaOuProduto)
                .ToList());
        }

        /// <summary>
        /// Only one E3 record per call is kept. Adicionar passes the first E3 found, or null when
        /// there is none, and that case is skipped here.
        /// </summary>
        private void AdicionarRegistroE3(IRegistroE3 registroE3)
        {
            if (registroE3.IsNull())
                return;
             
            RegistroE3.Add(registroE3);
        }

        /// <summary>
        /// D2 records are ordered by DAV number; D3 and D4 below use the same number as their first
        /// key.
        /// </summary>
        private void AdicionarColecaoRegistroD2(IEnumerable<IRegistroD2> registrosD2)
        {
            RegistroD2.AddRange(registrosD2
                .OrderBy(numeroDoDav => numeroDoDav.NumeroDoDav)
                .ToList());
        }

        /// <summary>
        /// Ordered by DAV number, then item number within each DAV.
        /// </summary>
        private void AdicionarColecaoRegistroD3(IEnumerable<IRegistroD3> registrosD3)
        {
            RegistroD3.AddRange(registrosD3
                .OrderBy(numeroDoDav => numeroDoDav.NumeroDoDav)
                .ThenBy(numeroDoItem => numeroDoItem.NumeroDoItem)
                .ToList());
        }

        /// <summary>
        /// Ordered by DAV number, then by change date and change time, so each DAV's changes run
        /// from earliest to latest.
        /// </summary>
        private void AdicionarColecaoRegistroD4(IEnumerable<IRegistroD4> registrosD4)
        {
            RegistroD4.AddRange(registrosD4
               .OrderBy(numeroDoDav => numeroDoDav.NumeroDoDav)
               .ThenBy(dataAlteracao => dataAlteracao.DataAlteracao)
               .ThenBy(horaAlteracao => horaAlteracao.HoraAlteracao)
               .ToList());
        }

        /// <summary>
        /// Ordered by date and time of the substitution first, then by pump and nozzle numbers.
        /// </summary>
        private void AdicionarColecaoRegistroB2(IEnumerable<IRegistroB2> registrosB2)
        {
            RegistroB2.AddRange(registrosB2
               .OrderBy(dataDaSubstituicao => dataDaSubstituicao.DataHoraDaSubstituicao)
               .ThenBy(numeroDaBomba => numeroDaBomba.NumeroDaBomba)
               .ThenBy(numeroDoBico => numeroDoBico.NumeroDoBico)
               .ToList());
        }

        /// <summary>
        /// Ordered by pump, nozzle and then the starting totalizer reading.
        /// </summary>
        private void AdicionarColecaoRegistroC2(IEnumerable<IRegistroC2> registrosC2)
        {
            RegistroC2.AddRange(registrosC2
               .OrderBy(numeroDaBomba => numeroDaBomba.NumeroDaBomba)
               .ThenBy(numeroDoBico => numeroDoBico.NumeroDoBico)
               .ThenBy(encerranteInicial => encerranteInicial.EncerranteInicial)
               .ToList());
        }

        /// <summary>
        /// Ordered by opening date and time.
        /// </summary>
        private void AdicionarColecaoRegistroS2(IEnumerable<IRegistroS2> registrosS2)
        {
            RegistroS2.AddRange(registrosS2
              .OrderBy(dataDeAbertura => dataDeAbertura.DataHoraDeAbertura)
              .ToList());
        }

        /// <summary>
        /// Ordered by table or customer account number only.
        /// </summary>
        private void AdicionarColecaoRegistroS3(IEnumerable<IRegistroS3> registrosS3)
        {
            RegistroS3.AddRange(registrosS3
              .OrderBy(x => x.NumeroMesaContaCliente)
              .ToList());
        }

        /// <summary>
        /// Each R01 first gets the period passed to the constructor through ComDataInicial and
        /// ComDataFinal. The objects those calls return are what get sorted by manufacture number
        /// and stored.
        /// </summary>
        private void AdicionarColecaoRegistroR01(IEnumerable<IRegistroR01> registrosR01)
        {
            RegistroR01.AddRange(registrosR01
                .Select(x => x.ComDataInicial(_dataInicial).ComDataFinal(_dataFinal))
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ToList());
        }

        /// <summary>
        /// R02 to R07 all sort first by manufacture number and then by user number. The third and
        /// later keys differ per kind.
        /// </summary>
        private void AdicionarColecaoRegistroR02(IEnumerable<IRegistroR02> registrosR02)
        {
            RegistroR02.AddRange(registrosR02
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ThenBy(numeroDoUsuario => numeroDoUsuario.NumeroDoUsuario)
                .ThenBy(crz => crz.CRZ)
                .ThenBy(cro => cro.CRO)
                .ToList());
        }

        /// <summary>
        /// Here the third key is CRZ, followed by the partial totalizer.
        /// </summary>
        private void AdicionarColecaoRegistroR03(IEnumerable<IRegistroR03> registrosR03)
        {
            RegistroR03.AddRange(registrosR03
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ThenBy(numeroDoUsuario => numeroDoUsuario.NumeroDoUsuario)
                .ThenBy(crz => crz.CRZ)
                .ThenBy(totalizadorParcial => totalizadorParcial.TotalizadorParcial)
                .ToList());
        }

        /// <summary>
        /// Here the third key is CCFOuCVCOuCBP, with no further key.
        /// </summary>
        private void AdicionarColecaoRegistroR04(IEnumerable<IRegistroR04> registrosR04)
        {
            RegistroR04.AddRange(registrosR04
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ThenBy(numeroDoUsuario => numeroDoUsuario.NumeroDoUsuario)                
                .ThenBy(ccfOuCvcOuCbp => ccfOuCvcOuCbp.CCFOuCVCOuCBP)
                .ToList());
        }

        /// <summary>
        /// Same keys as R04, plus item number, so the items of one document stay together in item
        /// order.
        /// </summary>
        private void AdicionarColecaoRegistroR05(IEnumerable<IRegistroR05> registrosR05)
        {
            RegistroR05.AddRange(registrosR05
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ThenBy(numeroDoUsuario => numeroDoUsuario.NumeroDoUsuario)
                .ThenBy(ccfOuCvcOuCbp => ccfOuCvcOuCbp.CCFOuCVCOuCBP)
                .ThenBy(numeroDoItem => numeroDoItem.NumeroDoItem)
                .ToList());
        }

        /// <summary>
        /// Here the third key is COO; R07 below uses the same keys.
        /// </summary>
        private void AdicionarColecaoRegistroR06(IEnumerable<IRegistroR06> registrosR06)
        {
            RegistroR06.AddRange(registrosR06
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ThenBy(numeroDoUsuario => numeroDoUsuario.NumeroDoUsuario)
                .ThenBy(coo => coo.COO)
                .ToList());
        }

        private void AdicionarColecaoRegistroR07(IEnumerable<IRegistroR07> registrosR07)
        {
            RegistroR07.AddRange(registrosR07
                .OrderBy(numeroFabricacaoEcf => numeroFabricacaoEcf.NumeroDeFabricacao)
                .ThenBy(numeroDoUsuario => numeroDoUsuario.NumeroDoUsuario)
                .ThenBy(coo => coo.COO)
                .ToList());
        }

        /// <summary>
        /// Ordered by CNPJ, issue date, document type, series and invoice number, so the records of
        /// one invoice end up next to each other.
        /// </summary>
        private void AdicionarColecaoRegistroJ1(IEnumerable<IRegistroJ1> registrosJ1)
        {
            RegistroJ1.AddRange(registrosJ1
                .OrderBy(registroJ1 => registroJ1.CNPJ)
                .ThenBy(registroJ1 => registroJ1.DataEmissao)
                .ThenBy(registroJ1 => registroJ1.TipoDocumento)
                .ThenBy(registroJ1 => registroJ1.SerieNotaFiscal)
                .ThenBy(registroJ1 => registroJ1.NumeroNotaFiscal)
                .ToList());
        }

        /// <summary>
        /// Same keys as J1, with item number added last, so items follow their invoice's position.
        /// </summary>
        private void AdicionarColecaoRegistroJ2(IEnumerable<IRegistroJ2> registrosJ2)
        {
            RegistroJ2.AddRange(registrosJ2
                .OrderBy(registroJ2 => registroJ2.CNPJ)
                .ThenBy(registroJ2 => registroJ2.DataEmissao)
                .ThenBy(registroJ2 => registroJ2.TipoDocumento)
                .ThenBy(registroJ2 => registroJ2.SerieNotaFiscal)
                .ThenBy(registroJ2 => registroJ2.NumeroNotaFiscal)
                .ThenBy(registroJ2 => registroJ2.NumeroItem)
                .ToList());
        }

        /// <summary>
        /// Each call appends; sorting and A2 grouping apply only within the records of that call.
        /// Two calls with A2 records for the same key give two A2 records, and each list is ordered
        /// only within each call's block. registros is enumerated again for every OfType here and
        /// again inside the A2 grouping, so a lazy sequence is evaluated many times. The kinds are
        /// routed independently, so the order of these calls does not change what any list holds.
        /// </summary>
        public void Adicionar(IEnumerable<IRegistro> registros)
        {
            AdicionarColecaoRegistroA2(registros.OfType<IRegistroA2>());
            AdicionarColecaoRegistroP2(registros.OfType<IRegistroP2>());
            AdicionarColecaoRegistroE2(registros.OfType<IRegistroE2>());
            // Any E3 records after the first in the sequence are ignored.
            AdicionarRegistroE3(registros.OfType<IRegistroE3>().FirstOrDefault());
            AdicionarColecaoRegistroB2(registros.OfType<IRegistroB2>());
            AdicionarColecaoRegistroC2(registros.OfType<IRegistroC2>());
            AdicionarColecaoRegistroS2(registros.OfType<IRegistroS2>());
            AdicionarColecaoRegistroS3(registros.OfType<IRegistroS3>());
            AdicionarColecaoRegistroD2(registros.OfType<IRegistroD2>());
            AdicionarColecaoRegistroD3(registros.OfType<IRegistroD3>());
            AdicionarColecaoRegistroD4(registros.OfType<IRegistroD4>());
            AdicionarColecaoRegistroR01(registros.OfType<IRegistroR01>());
            AdicionarColecaoRegistroR02(registros.OfType<IRegistroR02>());
            AdicionarColecaoRegistroR03(registros.OfType<IRegistroR03>());
            AdicionarColecaoRegistroR04(registros.OfType<IRegistroR04>());
            AdicionarColecaoRegistroR05(registros.OfType<IRegistroR05>());
            AdicionarColecaoRegistroR06(registros.OfType<IRegistroR06>());
            AdicionarColecaoRegistroR07(registros.OfType<IRegistroR07>());
            AdicionarColecaoRegistroJ1(registros.OfType<IRegistroJ1>());
            AdicionarColecaoRegistroJ2(registros.OfType<IRegistroJ2>());           
        }
    }
}
