/*
 * Edits the NFS-e extras of a service: CNAE, CFPS, CBO, municipal service code and Simples
 * Nacional annex. ProjectedAsViewModel loads these from Dto.ProdutoServico.Servico and fills the
 * annex list. The selection parameters open a list view by name and hand the picked dto back
 * through the Cnae or Cfps setter. Each setter then raises the matching ToText property, so
 * displayed text follows every assignment. The remove commands replace a value with its DtoNull
 * placeholder, which is also what their Pode methods test against.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Servicos
{
    public class InformacoesExtrasNfse : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        public InformacoesExtrasNfse(ProdutoServicoEmpresaDto dto)
            : base(dto)
        {
            RemoverCnaeCommand = new DelegateCommand(RemoverCnae, PodeRemoverCnae);
            RemoverCfpsCommand = new DelegateCommand(RemoverCfps, PodeRemoverCfps);
        }

        /// <summary>
        /// Enablement comes from HelperObject.IsExactlyObject for CnaeDto, applied to the current
        /// value, which after RemoverCnae is a CnaeDtoNull.
        /// </summary>
        public bool PodeRemoverCnae()
        {
            return HelperObject.IsExactlyObject<CnaeDto>(Cnae);
        }

        public void RemoverCnae()
        {
            Cnae = new CnaeDtoNull();
        }

        public virtual SelecaoCommandParameter<CnaeDto> CnaeCommandParameter
        {
            get
            {
                // A new parameter is built on every read; its callback assigns through the Cnae
                // setter, so CnaeToText is refreshed when a CNAE is picked.
                return new SelecaoCommandParameter<CnaeDto>("CnaeListaView", dto => Cnae = dto, true);
            }
        }

        public virtual SelecaoCommandParameter<CfpsDto> CfpsCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CfpsDto>("CfpsListaView", dto => Cfps = dto, true);
            }
        }

        public CnaeDto Cnae
        {
            get { return GetProperty(() => Cnae); }
            set
            {
                // CnaeToText is derived from Cnae, so it must be announced whenever Cnae changes,
                // including when RemoverCnae clears it.
                SetProperty(() => Cnae, value, () =>
                {
                    RaisePropertyChanged(() => CnaeToText);
                });
            }
        }

        public string CnaeToText
        {
            get
            {
                // Null, or a value the type's != operator treats as equal to a new CnaeDtoNull,
                // yields an empty string; any other value shows its ToText.
                if (Cnae != null && Cnae != new CnaeDtoNull())
                    return Cnae.ToText;

                return string.Empty;
            }
        }

        public CfpsDto Cfps
        {
            get { return GetProperty(() => Cfps); }
            set
            {
                SetProperty(() => Cfps, value, () =>
                {
                    RaisePropertyChanged(() => CfpsToText);
                });
            }
        }

        public bool PodeRemoverCfps()
        {
            return HelperObject.IsExactlyObject<CfpsDto>(Cfps);
        }

        public void RemoverCfps()
        {
            Cfps = new CfpsDtoNull();
        }

        public string Cbo
        {
            get { return GetProperty(() => Cbo); }
            set { SetProperty(() => Cbo, value); }
        }

        public string CfpsToText
        {
            get
            {
                // Same rule as CnaeToText: null or the placeholder gives an empty string.
                if (Cfps != null && Cfps != new CfpsDtoNull())
                    return Cfps.ToText;

                return string.Empty;
            }
        }

        public string CodigoMunicipalServico
        {
            get { return GetProperty(() => CodigoMunicipalServico); }
            set { SetProperty(() => CodigoMunicipalServico, value); }
        }

        /// <summary>
        /// Created at declaration so ProjectedAsViewModel can add to it without a null check.
        /// </summary>
        public Lista<KeyValuePair<string, AnexoSimplesNacional>> AnexosSimpleNacional { get; protected set; } = new Lista<KeyValuePair<string, AnexoSimplesNacional>>();

        public bool AnexosSimpleNacionalVisivel
        {
            get { return GetProperty(() => AnexosSimpleNacionalVisivel); }
            set { SetProperty(() => AnexosSimpleNacionalVisivel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Cnae = Dto.ProdutoServico.Servico.Cnae;
            Cfps = Dto.ProdutoServico.Servico.Cfps;
            Cbo = Dto.ProdutoServico.Servico.Cbo;
            CodigoMunicipalServico = Dto.ProdutoServico.Servico.CodigoMunicipalServico;

            // The list gets one name/value pair per AnexoSimplesNacional member, then the
            // selection moves to the pair whose Value equals the service's stored annex.
            AnexosSimpleNacional.Adicionar(HelperEnum.ObterParDeValores<AnexoSimplesNacional>());
            AnexosSimpleNacional.Posicionar(x => x.Value.Equals(Dto.ProdutoServico.Servico.AnexoSimplesNacional));

            // The annex picker is hidden only when the logged company's tax regime Codigo equals
            // 3; any other code shows it.
            AnexosSimpleNacionalVisivel = !Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.RegimeTributario.Codigo.Equals(3);
        }

        /// <summary>
        /// Both commands are assigned in the constructor with their Pode methods as can-execute
        /// checks.
        /// </summary>
        public DelegateCommand RemoverCnaeCommand { get; set; }

        public DelegateCommand RemoverCfpsCommand { get; set; }
    }
}
