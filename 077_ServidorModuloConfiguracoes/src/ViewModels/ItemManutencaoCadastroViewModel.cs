/*
 * Represents one row of the record-maintenance list. It holds the id, the saved description and an
 * editable copy, and its two commands pass the row itself to callbacks supplied by the owner,
 * either of which may be null.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Input;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ItemManutencaoCadastroViewModel : BindableBase
    {
        public ItemManutencaoCadastroViewModel(string id, string descricao, bool ativo, Action<ItemManutencaoCadastroViewModel> alterarSituacao, Action<ItemManutencaoCadastroViewModel> renomear)
        {
            Id = id;

            DescricaoGravada = descricao;
            Descricao = descricao;

            Ativo = ativo;

            AlterarSituacaoCommand = new DelegateCommand(() => 
            {
                alterarSituacao?.Invoke(this);
            });

            RenomearCommand = new DelegateCommand(() =>
            {
                renomear?.Invoke(this);
            });
        }

        public string Id { get; }

        public string DescricaoGravada { get; }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool Ativo { get; }

        /// <summary>
        /// Ativo is fixed at construction, so this label never changes for an instance: inactive
        /// rows offer Ativar and active rows Desativar.
        /// </summary>
        public string TextoAcao
        {
            get
            {
                if (!Ativo)
                {
                    return "Ativar";
                }

                return "Desativar";
            }
        }

        public bool DescricaoAlterada
        {
            get
            {
                // True only for a non-blank description that differs from the saved one after
                // trimming: " Loja " against "Loja" gives false, while "Loja 2" gives true.
                return !String.IsNullOrWhiteSpace(Descricao) && Descricao.Trim() != DescricaoGravada;
            }
        }

        public ICommand AlterarSituacaoCommand { get; }

        public ICommand RenomearCommand { get; }
    }
}
