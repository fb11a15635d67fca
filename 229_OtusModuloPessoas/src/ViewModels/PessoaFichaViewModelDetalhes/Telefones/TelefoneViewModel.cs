/*
 * Phone section of a person record. It splits a PessoaDto into a flat list of typed Telefone
 * items, builds one editing entry per item, and on save folds them back into the PessoaDto's
 * single slots and its mobile list. The public constructor keeps the TipoCadastroViewModel only to
 * decide whether Cotacao is offered. ProjectedAsViewModel must run before the list exists.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones
{
    public class TelefoneViewModel : ViewModelDetalheBase<Telefone, TelefoneListaManutencaoDetalhe, TelefoneFichaManutencaoDetalhe>
    {
        private readonly TipoCadastroViewModel _tipoCadastroViewModel;
        public TelefoneViewModel(TipoCadastroViewModel tipoCadastroViewModel) : this(tipoCadastroViewModel.Dto)
        {
            _tipoCadastroViewModel = tipoCadastroViewModel;
        }
        /// <summary>
        /// These base types are offered to every entry. Cotacao is added only when
        /// PermitirTipoCotacao allows it, and Celular is added by the combo itself.
        /// </summary>
        protected IEnumerable<TipoTelefone> TiposTelefone = new List<TipoTelefone>
        {
            new Principal(),
            new Comercial(),
            new Fax(),
            new Residencial(),
            new WhatsApp()
        };

        private TelefoneViewModel(PessoaDto pessoaDto)
            : base(new List<Telefone>(pessoaDto.Celulares.Select(x => new Telefone(x, new Celular()))) {
                new Telefone(pessoaDto.TelefonePrincipal, new Principal()),
                new Telefone(pessoaDto.TelefoneComercial, new Comercial()),
                new Telefone(pessoaDto.TelefoneFax, new Fax()),
                new Telefone(pessoaDto.TelefoneResidencial, new Residencial()),
                new Telefone(pessoaDto.TelefoneWhatsApp, new WhatsApp()),
                new Telefone(pessoaDto.TelefoneCotacao, new Cotacao())
            }.Where(x => !x.TelefoneDto.Is<TelefoneDtoNull>()).ToList())
        {

        }

        public override void ProjectedAsViewModel()
        {
            ListaDetalheViewModel = new TelefoneListaManutencaoDetalhe(Dto);
            ListaDetalheViewModel.InstanciarFichas(Instanciar);
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        protected override TelefoneFichaManutencaoDetalhe Instanciar(Telefone dto)
        {
            var telefone = new TelefoneFichaManutencaoDetalhe(dto, TiposTelefoneDisponiveis);
            telefone.ProjectedAsViewModel();
            return telefone;
        }

        protected IEnumerable<TipoTelefone> TiposTelefoneDisponiveis
        {
            get
            {
                var tiposTelefones = new List<TipoTelefone>(TiposTelefone);
                if (PermitirTipoCotacao)
                    tiposTelefones.Add(new Cotacao());

                tiposTelefones.AddRange(Dto.Where(x => !x.TipoTelefone.Is<Celular>()).Select(x => x.TipoTelefone));
                // Grouping by Codigo and keeping only groups of one removes every type already
                // used by a non-Celular item. Example: the five base types plus an existing
                // Principal item give Principal twice, so Principal is dropped and four types
                // remain.
                return tiposTelefones.GroupBy(x => x.Codigo).Where(x => x.Count() == 1).Select(x => x.FirstOrDefault());
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa == null)
                return;

            // Each slot takes the first item of its type, or a TelefoneDtoNull when no item of
            // that type exists.
            pessoa.TelefonePrincipal = ObterTelefone<Principal>();
            pessoa.TelefoneComercial = ObterTelefone<Comercial>();
            pessoa.TelefoneFax = ObterTelefone<Fax>();
            pessoa.TelefoneResidencial = ObterTelefone<Residencial>();
            pessoa.TelefoneWhatsApp = ObterTelefone<WhatsApp>();
            pessoa.TelefoneCotacao = ObterTelefone<Cotacao>();
            pessoa.AdicionarCelulares(Dto.Where(x => x.TipoTelefone.Is<Celular>()).Select(x => x.TelefoneDto));
            base.AtualizarDto(ref pessoa);
        }

        private bool PermitirTipoCotacao
        {
            // True when the kept TipoCadastroViewModel marks the record as Fornecedor, or when a
            // Cotacao item already exists.
            get { return (_tipoCadastroViewModel != null && 
                        _tipoCadastroViewModel.Fornecedor.Selecionado) ||
                        Dto.Any(x => x.TipoTelefone.Is<Cotacao>()); } }

        private TelefoneDto ObterTelefone<T>() where T : TipoTelefone
        {
            return Dto.FirstOrDefault(x => x.TipoTelefone.Is<T>())?.TelefoneDto ?? new TelefoneDtoNull();
        }

        public override bool Valido
        {
            get { return IsLista; }
        }
    }
}
