/*
 * Carries the patient role and its list of optical information. ProjectedAsViewModel rebuilds the
 * list from the DTO. AtualizarDto hands the list's items to a new PacienteDto in the person's
 * Fisica section when the role is selected, otherwise the null-object DTO, and then runs the base
 * update.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class PacienteViewModel : TipoCadastro<PacienteDto, PacienteDtoNull>
    {
        #region Construtores

        public PacienteViewModel(PacienteDto dto)
            : base(dto)
        {

        }

        #endregion

        #region Propriedades

        // Necessário utilizar lista na view model, pois não é possível utilizar a interface
        // IEnumerable<InformacaoOticaDto> como classe concreta na lista.
        public Lista<InformacaoOticaDto> InformacoesOticas
        {
            get { return GetProperty(() => InformacoesOticas); }
            set { SetProperty(() => InformacoesOticas, value); }
        }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // A new list is created on every projection, so items from an earlier projection are
            // dropped rather than duplicated.
            InformacoesOticas = new Lista<InformacaoOticaDto>();
            InformacoesOticas.Adicionar(Dto.InformacoesOticas);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;


            var fisica = pessoa.Fisica;
            // Reads the list built in ProjectedAsViewModel, so projection has to run before a
            // selected patient is written back.
            fisica.Paciente = Selecionado ? new PacienteDto { InformacoesOticas = InformacoesOticas.Itens } : (PacienteDto)new PacienteDtoNull();
            base.AtualizarDto(ref pessoa);
        }
        #endregion
    }
}
