/*
 * Edits one company/profile pair in a user's profile list. The company comes from a person search
 * and must be an issuer not already used by another entry of the list. The profile must be active.
 * Setting Empresa or Perfil refreshes NomeEmpresa and the combined EmpresaPerfil text, which is
 * what Required validates. Clearing NomeEmpresa replaces the company with a PessoaDtoNull
 * placeholder. AtualizarDto copies both values back into the DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class PerfilEmpresaFichaManutencaoDetalhe : FichaManutencaoDetalheBase<PerfilEmpresaDto>
    {
        /// <summary>
        /// Set only by the two-argument constructor; ValidacaoEmpresa reads it to reject companies
        /// that another entry already uses.
        /// </summary>
        readonly IEnumerable<PerfilEmpresaDto> _lista;

        public PerfilEmpresaFichaManutencaoDetalhe(PerfilEmpresaDto baseDto)
            : base(baseDto)
        {
            // Nothing to do.
        }

        public PerfilEmpresaFichaManutencaoDetalhe(PerfilEmpresaDto baseDto, IEnumerable<PerfilEmpresaDto> lista)
            : base(baseDto)
        {
            _lista = lista;
        }

        /// <summary>
        /// A new parameter object is built on every read. The chosen person goes into Empresa once
        /// ValidacaoEmpresa accepts it.
        /// </summary>
        public virtual ISelecaoCommandParameter EmpresaCommandParameter => new SelecaoValidacaoInformacaoCommandParameter<PessoaDto>("Emitente", "PessoaListaView", empresa => Empresa = empresa, ValidacaoEmpresa);

        ValidateParameterPessoa<PessoaDto> ValidacaoEmpresa
        {
            get
            {
                // Accepts a person only if its legal-entity data marks it as an issuer and no
                // entry in _lista has an Empresa with the same Id. For example, if Id 7 is already
                // in the list, picking Id 7 fails with the message given here.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Juridica.Emitente.IsEmitente && _lista.All(a => a.Empresa.Id != pessoaDto.Id), "Selecione um cadastro do tipo 'Emitente', ou, já existe um perfil definido para o mesmo!", TipoPessoaCadastro.Emitente, HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarEmpresaCommand => new DelegateCommand<ICommand>(PesquisarEmpresa);

        /// <summary>
        /// This is async void, so the command does not wait for the search. The current NomeEmpresa
        /// is used as the search text, a result is stored in Empresa, and navigation runs through
        /// the supplied command.
        /// </summary>
        async void PesquisarEmpresa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeEmpresa, TipoPessoaCadastro.Emitente, empresa => Empresa = empresa, parametro => navegarCommand.Execute(parametro), true, ValidacaoEmpresa, null, "Emitente", null);
        }

        public virtual SelecaoCommandParameter<PerfilDto> PerfilCommandParameter
        {
            get
            {
                // Only profiles whose Ativo flag is set are accepted.
                return new SelecaoValidacaoInformacaoCommandParameter<PerfilDto>(HelperEnum.RetornarDescricao(TipoInformacaoPesquisa.Codigo), "PerfilListaView", perfil => Perfil = perfil, new ValidateParameter<PerfilDto>(perfilDto => perfilDto.Ativo, "Selecione um perfil ativo.", HorizontalAlignment.Center));
            }
        }

        public PessoaDto Empresa
        {
            get { return GetProperty(() => Empresa); }
            set { SetProperty(() => Empresa, value, OnEmpresaPerfilChanged); }
        }

        public string NomeEmpresa
        {
            get { return GetProperty(() => NomeEmpresa); }
            // SetProperty is given RemoverEmpresaQuandoNomeApagado as its change callback.
            set { SetProperty(() => NomeEmpresa, value, RemoverEmpresaQuandoNomeApagado); }
        }

        string ObterNomeEmpresa()
        {
            if (HelperObject.IsNotNull(Empresa) && HelperObject.IsNot<PessoaDtoNull>(Empresa))
                return Empresa.Nome;

            return string.Empty;
        }

        void RemoverEmpresaQuandoNomeApagado()
        {
            // The PessoaDtoNull check ends the loop. Setting the placeholder fires
            // OnEmpresaPerfilChanged, which writes an empty name; that comes back here, finds the
            // placeholder, and stops.
            if (HelperString.IsNullOrEmpty(NomeEmpresa) && HelperObject.IsNotNull(Empresa) && HelperObject.IsNot<PessoaDtoNull>(Empresa))
            {
                Empresa = new PessoaDtoNull();
            }
        }

        public PerfilDto Perfil
        {
            get { return GetProperty(() => Perfil); }
            set { SetProperty(() => Perfil, value, OnEmpresaPerfilChanged); }
        }
        [Required(AllowEmptyStrings = false, ErrorMessage = "Os campos 'Empresa' e 'Perfil' são obrigatórios.")]
        public string EmpresaPerfil
        {
            // Returns empty while either value is a placeholder, which fails Required with
            // AllowEmptyStrings false. Otherwise it returns "name - description", for example
            // "Loja A - Caixa".
            get { return Empresa is PessoaDtoNull || Perfil is PerfilDtoNull ? string.Empty : string.Format("{0} - {1}", Empresa?.Nome, Perfil?.Descricao); }
        }

        void OnEmpresaPerfilChanged()
        {
            // Keeps the search box text in step with the chosen company, or empty for the
            // placeholder.
            NomeEmpresa = ObterNomeEmpresa();
            // EmpresaPerfil has no setter, so its change has to be raised here for bindings and
            // validation to refresh.
            RaisePropertyChanged(() => EmpresaPerfil);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type is ignored.
            if (!(dto is PerfilEmpresaDto perfilEmpresaDto))
                return;

            perfilEmpresaDto.Empresa = Empresa;
            perfilEmpresaDto.Perfil = Perfil;

            base.AtualizarDto(ref perfilEmpresaDto);
        }
        public override void ProjectedAsViewModel()
        {
            // Each assignment goes through OnEmpresaPerfilChanged, so NomeEmpresa and
            // EmpresaPerfil are filled from the DTO.
            Empresa = Dto.Empresa;
            Perfil = Dto.Perfil;
        }
    }
}
