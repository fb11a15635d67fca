/*
 * Holds the editable settings for one accounting export layout and converts them to and from
 * FortesFiscalDto. The constructor copies the saved DTO into bindable properties and builds one
 * lookup list per enumeration, selecting in each the entry that matches the saved value.
 * AtualizarDto later reads those selections and properties back into a new DTO on the shared
 * parameters object. The period dates come from the base class, which also feeds the inventory
 * date and the file name.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class FortesFiscalViewModel : LeiauteArquivoViewModel
    {
        /// <summary>
        /// Id 2 and the description are fixed here. The base constructor runs before this body, so
        /// DataInicial and DataFinal already hold the previous calendar month when DataFinal is
        /// read below.
        /// </summary>
        public FortesFiscalViewModel(FortesFiscalDto dto)
            : base(2, "Fortes AC Fiscal")
        {
            #region [ Lookups ]

            // Each lookup follows the same three steps: create the list, fill it with every
            // name/value pair of the enumeration, then select with a predicate on the DTO value.
            // AtualizarDto reads ItemSelecionado.Value from each list, so the selection made here
            // is what gets written back unless the user changes it.
            TiposRegimeTributario = new Lista<KeyValuePair<string, RegimeTributacaoArquivoFortesFiscal>>();
            TiposRegimeTributario.Adicionar(HelperEnum.ObterParDeValores<RegimeTributacaoArquivoFortesFiscal>());
            // Both sides are cast to int, so the match is made by numeric value rather than by
            // enum type.
            TiposRegimeTributario.Posicionar(x => (int)x.Value == (int)dto.RegimeTributacao);

            #endregion [ Lookups ]

            #region [ Registro 0100 ]

            Observacao = dto.Observacao;
            CodigoEstabelecimento = dto.CodigoEstabelecimento;
            NomeEmpresa = dto.NomeEmpresa;
            EstabelecimentoContribuinteIpi = dto.EstabelecimentoContribuinteIpi;
            CalculaFecop = dto.CalculaFecop;
            NumeroAIDF = dto.NumeroAIDF;

            #endregion [ Registro 0100 ]

            #region [ Registro 0200 ]

            GerarRegistroIiv = dto.GerarRegistroIiv;
            // This takes DataFinal rather than a DTO value, so the inventory date starts as the
            // last day of the previous month. It is a separate property, so later edits to
            // DataFinal don't move it.
            DataInventario = DataFinal;

            RegimeAliquotasEspecificas = dto.RegimeAliquotasEspecificas;

            MotivosInventario = new Lista<KeyValuePair<string, MotivoInventario>>();
            MotivosInventario.Adicionar(HelperEnum.ObterParDeValores<MotivoInventario>());
            // dto.MotivoInventario is compared as an int, so only the list's enum value is cast.
            MotivosInventario.Posicionar(x => (int)x.Value == dto.MotivoInventario);

            // These three lookups compare enum values directly, because the DTO fields are read
            // back with the same enum types.
            TiposArquivo = new Lista<KeyValuePair<string, TipoArquivoFortes>>();
            TiposArquivo.Adicionar(HelperEnum.ObterParDeValores<TipoArquivoFortes>());
            TiposArquivo.Posicionar(x => x.Value == dto.TipoArquivo);

            ValoresEscriturarInventario = new Lista<KeyValuePair<string, ValorEscriturarInventario>>();
            ValoresEscriturarInventario.Adicionar(HelperEnum.ObterParDeValores<ValorEscriturarInventario>());
            ValoresEscriturarInventario.Posicionar(x => x.Value == dto.ValorEscriturarInventario);

            OpcoesGerarRegistroOutrosValoresEFormasPagamento = new Lista<KeyValuePair<string, GerarRegistroOutrosValoresEFormasPagamento>>();
            OpcoesGerarRegistroOutrosValoresEFormasPagamento.Adicionar(HelperEnum.ObterParDeValores<GerarRegistroOutrosValoresEFormasPagamento>());
            OpcoesGerarRegistroOutrosValoresEFormasPagamento.Posicionar(x => x.Value == dto.GerarRegistroOutrosValoresEFormasPagamento);

            GerarSomenteMovimentacoesCompoeTotalFinanceiro = dto.GerarSomenteMovimentacoesCompoeTotalFinanceiro;

            #endregion [ Registro 0200 ]
        }

        #region [ Registro Leaiaute Arquivo Contabilidade ]

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public string CodigoEstabelecimento
        {
            get { return GetProperty(() => CodigoEstabelecimento); }
            set { SetProperty(() => CodigoEstabelecimento, value); }
        }

        public string NomeEmpresa
        {
            get { return GetProperty(() => NomeEmpresa); }
            set { SetProperty(() => NomeEmpresa, value); }
        }

        public bool EstabelecimentoContribuinteIpi
        {
            get { return GetProperty(() => EstabelecimentoContribuinteIpi); }
            set { SetProperty(() => EstabelecimentoContribuinteIpi, value); }
        }

        public bool CalculaFecop
        {
            get { return GetProperty(() => CalculaFecop); }
            set { SetProperty(() => CalculaFecop, value); }
        }

        public string NumeroAIDF
        {
            get { return GetProperty(() => NumeroAIDF); }
            set { SetProperty(() => NumeroAIDF, value); }
        }

        public bool RegimeAliquotasEspecificas
        {
            get { return GetProperty(() => RegimeAliquotasEspecificas); }
            set { SetProperty(() => RegimeAliquotasEspecificas, value); }
        }

        #endregion [ Registro Leaiaute Arquivo Contabilidade ]

        #region [ Registro 0000 ]

        public Lista<KeyValuePair<string, RegimeTributacaoArquivoFortesFiscal>> TiposRegimeTributario
        {
            get { return GetProperty(() => TiposRegimeTributario); }
            set { SetProperty(() => TiposRegimeTributario, value); }
        }

        #endregion [ Registro 0000 ]

        #region [ Registro 0200 ]

        public bool GerarRegistroIiv
        {
            get { return GetProperty(() => GerarRegistroIiv); }
            set { SetProperty(() => GerarRegistroIiv, value); }
        }

        public DateTime DataInventario
        {
            get { return GetProperty(() => DataInventario); }
            set { SetProperty(() => DataInventario, value); }
        }

        public Lista<KeyValuePair<string, MotivoInventario>> MotivosInventario
        {
            get { return GetProperty(() => MotivosInventario); }
            set { SetProperty(() => MotivosInventario, value); }
        }

        public bool GerarSomenteMovimentacoesCompoeTotalFinanceiro
        {
            get { return GetProperty(() => GerarSomenteMovimentacoesCompoeTotalFinanceiro); }
            set { SetProperty(() => GerarSomenteMovimentacoesCompoeTotalFinanceiro, value); }
        }

        /// <summary>
        /// Unlike the properties above, these lists are plain auto-properties with a protected
        /// setter, so assigning them raises no change notification. In this class they are assigned
        /// only in the constructor.
        /// </summary>
        public Lista<KeyValuePair<string, TipoArquivoFortes>> TiposArquivo { get; protected set; }

        public Lista<KeyValuePair<string, ValorEscriturarInventario>> ValoresEscriturarInventario { get; protected set; }

        public Lista<KeyValuePair<string, GerarRegistroOutrosValoresEFormasPagamento>> OpcoesGerarRegistroOutrosValoresEFormasPagamento { get; protected set; }

        #endregion [ Registro 0200 ]

        /// <summary>
        /// The name is built on each read from the logged-in company's name and the period. For
        /// example, with DataInicial on 1 March and DataFinal on 31 March of year YYYY, the result
        /// is FortesFiscal_&lt;name&gt;_0103YYYY_3103YYYY.fs.
        /// </summary>
        public override string NomeArquivo
        {
            get { return string.Format("FortesFiscal_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.fs", Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome, DataInicial, DataFinal); }
        }

        public override string TipoArquivoWhatsApp
        {
            get { return "Fortes AC Fiscal"; }
        }

        /// <summary>
        /// T is unconstrained, so the argument is cast with as. Any other type yields null and the
        /// method returns without changing anything. Otherwise d.Fortes is replaced by a new DTO
        /// rather than updated in place, so any field not set in the initializer takes its default.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as ParametrosArquivoContabilidadeDto;
            if (HelperObject.IsNull(d))
                return;

            // Text properties pass through HelperString.ToStringEmptyWhenNull before they are
            // stored. Each lookup contributes its selected enum value. MotivoInventario is cast
            // back to int, which mirrors the int comparison in the constructor.
            d.Fortes = new FortesFiscalDto
            {
                CodigoEstabelecimento = HelperString.ToStringEmptyWhenNull(CodigoEstabelecimento),
                NomeEmpresa = HelperString.ToStringEmptyWhenNull(NomeEmpresa),
                Observacao = HelperString.ToStringEmptyWhenNull(Observacao),
                RegimeTributacao = TiposRegimeTributario.ItemSelecionado.Value,
                EstabelecimentoContribuinteIpi = EstabelecimentoContribuinteIpi,
                CalculaFecop = CalculaFecop,
                NumeroAIDF = HelperString.ToStringEmptyWhenNull(NumeroAIDF),

                GerarRegistroIiv = GerarRegistroIiv,
                MotivoInventario = (int)MotivosInventario.ItemSelecionado.Value,
                DataInventario = DataInventario,
                TipoArquivo = TiposArquivo.ItemSelecionado.Value,
                ValorEscriturarInventario = ValoresEscriturarInventario.ItemSelecionado.Value,
                RegimeAliquotasEspecificas = RegimeAliquotasEspecificas,
                GerarRegistroOutrosValoresEFormasPagamento = OpcoesGerarRegistroOutrosValoresEFormasPagamento.ItemSelecionado.Value,
                GerarSomenteMovimentacoesCompoeTotalFinanceiro = GerarSomenteMovimentacoesCompoeTotalFinanceiro
            };
        }

        public override void Dispose()
        {
            TiposRegimeTributario.Dispose();
            MotivosInventario.Dispose();
        }
    }
}
