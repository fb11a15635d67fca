/*
 * Keeps the editable list of collaborators for one production step. The constructor copies the
 * given DTOs into a bindable list. PessoaCommandParameter builds a selection request that opens
 * PessoaListaView and merges the chosen people into that list, skipping any already present.
 * RemoverColaboradorCommand removes one row, and Dispose hands disposal on to the list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Input;
namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ColaboradoresViewModel : BindableBase, IDisposable
    {
        #region Construtores
        public ColaboradoresViewModel(IEnumerable<ColaboradorEtapaOrdemProducaoDto> colaboradores)
        {
            // The command is enabled only when its parameter is a collaborator DTO, so a null or
            // foreign parameter disables it.
            RemoverColaboradorCommand = new DelegateCommand<object>(RemoverColaborador, PodeRemoverColaborador);
            Colaboradores = new Lista<ColaboradorEtapaOrdemProducaoDto>();
            Colaboradores.Adicionar(colaboradores);
        }
        #endregion
        #region Metodos
        private void RemoverColaborador(object colaborador)
        {
            // The as cast gives null for other types, but the CanExecute check keeps such
            // parameters from reaching this line.
            Colaboradores.Remover(colaborador as ColaboradorEtapaOrdemProducaoDto);
        }
        private bool PodeRemoverColaborador(object colaborador)
        {
            return colaborador is ColaboradorEtapaOrdemProducaoDto;
        }
        #endregion
        #region Propriedades
        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // Every read of the property builds a new parameter object and a new callback.
                var parameter = new SelecaoCommandParameter<IEnumerable<PessoaDto>>("PessoaListaView", pessoas =>
                {
                    foreach (var pessoaDto in pessoas)
                    {
                        // People are matched on PessoaReferencia against the person Id, so if
                        // person 5 is already listed and persons 5 and 7 are selected, only 7 is
                        // added.
                        if (!Colaboradores.Existe(colaborador => colaborador.PessoaReferencia.Equals(pessoaDto.Id)))
                            Colaboradores.Adicionar(new ColaboradorEtapaOrdemProducaoDto
                            {
                                PessoaReferencia = pessoaDto.Id,
                                PessoaNome = pessoaDto.Nome
                            });
                    }
                }, true);

                // An extra named parameter is attached to the selection request before it is
                // returned.
                parameter.AdicionarParametro("InformacaoPesquisa", "ColaboradorIndustria");

                return parameter;
            }
        }

        public Lista<ColaboradorEtapaOrdemProducaoDto> Colaboradores
        {
            // GetProperty and SetProperty keep the value in the base class storage and raise
            // change notification when it is set.
            get { return GetProperty(() => Colaboradores); }
            set { SetProperty(() => Colaboradores, value); }
        }

        public ICommand RemoverColaboradorCommand { get; set; }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Disposal is delegated to the list through its ViewModelValidationBase base type.
        /// </summary>
        public void Dispose()
        {
            ((ViewModelValidationBase)Colaboradores).Dispose();
        }
        #endregion
    }
}
