/*
 * Represents one restriction, the module in RestricaoDto.Modulo, together with its list of rights,
 * and keeps RestricaoDto.Direitos in step with the selected rights. Atualizar matches the rights
 * against the restriction with the same module in a given set, then listens to the list. Each
 * later toggle first applies dependency rules, then rewrites the DTO's rights, then raises
 * AtualizouEvent. The rules mark the server rights that a client right declares, and tie every
 * other right to the right with Codigo 1.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using DevExpress.Mvvm;

#endregion

namespace Otus.Modulo.Perfis.ViewModels
{
    public class RestricaoDetalheViewModel : BindableBase, IDisposable
    {
        public event EventHandler AtualizouEvent;

        public RestricaoDetalheViewModel(RestricaoDto restricaoDto)
        {
            RestricaoDto = restricaoDto;
            Visivel = true;
            ProjectedAsViewModel();
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            protected set { SetProperty(() => Descricao, value); }
        }

        public bool Visivel
        {
            get { return GetProperty(() => Visivel); }
            set { SetProperty(() => Visivel, value); }
        }

        public bool IsExpanded
        {
            get { return GetProperty(() => IsExpanded); }
            set { SetProperty(() => IsExpanded, value); }
        }

        public RestricaoDto RestricaoDto { get; protected set; }

        public ICor Cor { get; protected set; }

        public ListaDireitoDetalheViewModel Direitos { get; protected set; }

        public void ProjectedAsViewModel()
        {
            Descricao = RestricaoDto.Modulo.DescricaoDetalhada;
            Direitos = new ListaDireitoDetalheViewModel(RestricaoDto.Direitos);
        }

        public void Atualizar(IEnumerable<RestricaoDto> restricoes)
        {
            var list = restricoes.ToListEmptyWhenNull();
            // Restrictions are matched by module Codigo. When none matches, restricao is null and
            // Direitos.Atualizar receives null.
            var restricao = list.FirstOrDefault(x => x.Modulo.Codigo == RestricaoDto.Modulo.Codigo);

            Direitos.Atualizar(restricao?.Direitos);
            Direitos.AtualizouEvent += DireitosOnAtualizouEvent;

            // An empty selection is stored as a new empty List<DireitoDtoNull> rather than as the
            // empty query.
            RestricaoDto.Direitos = Direitos.Dtos.Any() ? Direitos.Dtos : new List<DireitoDtoNull>();
        }

        private void DireitosOnAtualizouEvent(object sender,
            DireitoDetalheViewModel direitoDetalheViewModel)
        {
            VerificarDireitos(direitoDetalheViewModel);
            RestricaoDto.Direitos = Direitos.Dtos.Any() ? Direitos.Dtos : new List<DireitoDtoNull>();
            OnAtualizouEvent();
        }

        private void VerificarDireitos(DireitoDetalheViewModel direitoDetalheViewModel)
        {
            // The handler is detached while the rules call Marcar and Desmarcar, so those cascaded
            // changes do not re-enter this method. Each change still rebuilds the list's Dtos
            // before the handler is reattached.
            Direitos.AtualizouEvent -= DireitosOnAtualizouEvent;

            // Server rights are marked first, so the Codigo 1 check below also sees them.
            VerificarDireitosServidor(direitoDetalheViewModel);
            VerificarDireitoVisualizar(direitoDetalheViewModel);

            Direitos.AtualizouEvent += DireitosOnAtualizouEvent;
        }

        private void VerificarDireitosServidor(DireitoDetalheViewModel direitoDetalheViewModel)
        {
            var direitoSelecionado = MelriRa.Infrastructure.Crosscutting.Right.Direitos.Lista.FirstOrDefault(x => x.Codigo == direitoDetalheViewModel.Dto.Codigo);
            direitoSelecionado?.ToDo<IDireitoCliente>(direitoCliente =>
            {
                foreach (var direitoServidor in direitoCliente.DireitosServidor)
                {
                    var direitoDetalhe = Direitos.Itens.FirstOrDefault(x => x.Dto.Codigo.Equals(((IDireito)direitoServidor).Codigo));
                    if (!direitoDetalhe.IsNull() && direitoDetalhe.Dto.Codigo != direitoSelecionado.Codigo && direitoDetalheViewModel.Selecionado)
                    {
                        direitoDetalhe.Marcar();
                    }
                }
            });
        }

        private void VerificarDireitoVisualizar(DireitoDetalheViewModel direitoDetalheViewModel)
        {
            // Clearing Codigo 1 clears every other right. Otherwise, if any right is selected
            // while Codigo 1 is not, Codigo 1 is marked. Example: selecting Codigo 5 alone marks
            // 1, and then clearing 1 clears 5.
            if (direitoDetalheViewModel.Dto.Codigo == 1 && !direitoDetalheViewModel.Selecionado)
            {
                foreach (var item in Direitos.Itens.Where(item => item.Dto.Codigo != 1))
                {
                    item.Desmarcar();
                }
            }
            else
            {
                var visualizarSelecionado = Direitos.Itens.Any(x => x.Selecionado && x.Dto.Codigo == 1);
                if (!visualizarSelecionado)
                {
                    var algumSelecionado = Direitos.Itens.Any(x => x.Selecionado);
                    if (algumSelecionado)
                    {
                        Direitos.Itens.FirstOrDefault(x => x.Dto.Codigo == 1)?.Marcar();
                    }
                }
            }
        }

        protected virtual void OnAtualizouEvent()
        {
            if (AtualizouEvent != null)
                AtualizouEvent(this, EventArgs.Empty);
        }

        #region Implementation of IDisposable 

        public void Dispose()
        {
            // Direitos is left null after this, so any later call that reaches it throws.
            Direitos.AtualizouEvent -= DireitosOnAtualizouEvent;
            Direitos.Dispose();
            Direitos = null;
        }

        #endregion
    }
}
