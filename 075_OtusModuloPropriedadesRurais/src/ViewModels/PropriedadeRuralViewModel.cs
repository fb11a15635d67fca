/*
 * Editable view model for one record that mirrors its DTO. ProjectedAsViewModel copies DTO fields
 * into bindable properties, picks a national or exterior address view model by the exterior flag,
 * and fills the exploration-type choices. AtualizarDto writes the edits back, passing the address
 * through the chosen address view model. Validity combines the base check with the address view
 * model's check. The class also supplies list and form titles, selection toggling and the tabbed
 * form.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PropriedadesRurais.ViewModels.EnderecosViewModel;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class PropriedadeRuralViewModel : ViewModelAtivoBase<PropriedadeRuralDto>, IViewModelPrincipal, IViewModelSelecao
    {
        public PropriedadeRuralViewModel()
        {
        }

        public PropriedadeRuralViewModel(PropriedadeRuralDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings false, this attribute treats null, empty and whitespace-only
        /// values as missing. Nome follows the same rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código do imóvel no LCDPR' é obrigatório.")]
        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value);  }
        }

        public string Cafir
        {
            get { return GetProperty(() => Cafir); }
            set { SetProperty(() => Cafir, value); }
        }

        public string Caepf
        {
            get { return GetProperty(() => Caepf); }
            set { SetProperty(() => Caepf, value); }
        }

        public string InscricaoEstadual
        {
            get { return GetProperty(() => InscricaoEstadual); }
            set { SetProperty(() => InscricaoEstadual, value); }
        }

        public bool IsExterior 
        {
            get { return GetProperty(() => IsExterior); }
            // ProcessarExterior is passed to SetProperty as a callback, so changing the flag
            // replaces the address view model.
            set { SetProperty(() => IsExterior, value, ProcessarExterior); }
        }

        /// <summary>
        /// Both branches wrap the same Dto.Endereco. The new address view model is stored in
        /// ViewModel and projected, so its fields show that address.
        /// </summary>
        private void ProcessarExterior()
        {
            EnderecoViewModelBase enderecoViewModelBase;

            if (IsExterior == false)
            {
                enderecoViewModelBase = new EnderecoNacionalViewModel(Dto.Endereco);
            }
            else
            {
                enderecoViewModelBase = new EnderecoExteriorViewModel(Dto.Endereco);
            }

            this.ViewModel = enderecoViewModelBase;

            this.ViewModel.ProjectedAsViewModel();
        }

        /// <summary>
        /// AtualizarDto and Valido both dereference this property, so it must be set before either
        /// runs.
        /// </summary>
        public EnderecoViewModelBase ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        /// <summary>
        /// Holds name/value pairs for TipoExploracao. AtualizarDto reads back the selected pair's
        /// Value.
        /// </summary>
        public Lista<KeyValuePair<string, TipoExploracao>> TiposExploracao
        {
            get { return GetProperty(() => TiposExploracao); }
            set { SetProperty(() => TiposExploracao, value); }
        }

        public decimal Participacao
        {
            get { return GetProperty(() => Participacao); }
            set { SetProperty(() => Participacao, value); }
        }

        /// <summary>
        /// The form is built over this.Dto, not over this instance, so its main tab works through
        /// its own PropriedadeRuralViewModel.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            IFormulario formulario = new PropriedadeRuralFormulario(this.Dto);

            return formulario;
        }

        /// <summary>
        /// Dto.Endereco must not be null here. ProcessarExterior is called directly after
        /// IsExterior is set, so the address view model is built from the current Dto even if the
        /// setter's callback already ran.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            this.Ativo = this.Dto.Ativo;
            this.Codigo = this.Dto.Codigo;
            this.Cafir = this.Dto.Cafir;
            this.Caepf = this.Dto.Caepf;
            this.InscricaoEstadual = this.Dto.InscricaoEstadual;
            this.Nome = this.Dto.Nome;
            this.IsExterior = this.Dto.Endereco.IsExterior;

            this.ProcessarExterior();

            // The list is rebuilt on each projection, filled with every TipoExploracao pair, and
            // positioned on the pair whose Value equals Dto.TipoExploracao.
            this.TiposExploracao = new Lista<KeyValuePair<string, TipoExploracao>>();
            this.TiposExploracao.Adicionar(HelperEnum.ObterParDeValores<TipoExploracao>());
            this.TiposExploracao.Posicionar(x => x.Value == this.Dto.TipoExploracao);

            Participacao = Dto.Participacao;
        }

        /// <summary>
        /// The method returns without changes when dto is null or is not a PropriedadeRuralDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PropriedadeRuralDto propriedadeRuralDto = dto as PropriedadeRuralDto;

            if (HelperObject.IsNull(propriedadeRuralDto))
            {
                return;
            }

            propriedadeRuralDto.Ativo = Ativo;
            propriedadeRuralDto.Codigo = this.Codigo;
            propriedadeRuralDto.Cafir = this.Cafir;
            propriedadeRuralDto.Caepf = this.Caepf;
            propriedadeRuralDto.InscricaoEstadual = this.InscricaoEstadual;
            propriedadeRuralDto.Nome = this.Nome;

            // A placeholder EnderecoDtoNull is replaced with a new EnderecoDto, so the address
            // view model fills a real object.
            if (propriedadeRuralDto.Endereco is EnderecoDtoNull)
            {
                propriedadeRuralDto.Endereco = new EnderecoDto();    
            }

            // A property cannot be passed by ref, so a local is used. It is assigned back in case
            // the call replaced the object.
            var enderecoDto = propriedadeRuralDto.Endereco;
            this.ViewModel.AtualizarDto(ref enderecoDto);
            propriedadeRuralDto.Endereco = enderecoDto;

            // This runs after the address update, so the flag overwrites any IsExterior value that
            // the update left.
            propriedadeRuralDto.Endereco.IsExterior = this.IsExterior;

            // TiposExploracao needs a selected item here, which normally comes from
            // ProjectedAsViewModel.
            propriedadeRuralDto.TipoExploracao = this.TiposExploracao.ItemSelecionado.Value;
            propriedadeRuralDto.Participacao = this.Participacao;

            // The base update runs last, after every field of this class has been copied.
            base.AtualizarDto(ref propriedadeRuralDto);
        }

        public string ToTituloLista()
        {
            return "Propriedades rurais";
        }

        /// <summary>
        /// A non-transient Dto returns Nome as is, even when it is empty. A transient Dto with an
        /// empty Nome returns "Propriedade rural", and one with Nome "X" returns "X".
        /// </summary>
        public string ToTituloFicha()
        {
            if (Dto.IsTransient() == false)
            {
                return Dto.Nome;
            }

            if (!string.IsNullOrEmpty(Dto.Nome))
            {
                return Dto.Nome;
            }

            return "Propriedade rural";
        }

        public override bool Valido
        {
            // Both checks must pass, and a null ViewModel would throw here.
            get { return base.Valido && ViewModel.Valido; }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// This toggles the flag, so two calls restore the starting value.
        /// </summary>
        public void Selecionar()
        {
            this.Selecionado = !this.Selecionado;
        }
    }
}
