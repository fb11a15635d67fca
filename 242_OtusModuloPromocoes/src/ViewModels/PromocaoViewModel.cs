/*
 * Main view model of a promotion. It binds the active flag, a required description and a choice
 * between two promotion types, period or weekday, and writes them back to the DTO. It also creates
 * the promotion form and supplies the list and sheet titles.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoViewModel : ViewModelAtivoBase<PromocaoDto>, IViewModelPrincipal
    {
        public PromocaoViewModel()
        {
        }

        public PromocaoViewModel(PromocaoDto dto)
            : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public Lista<TipoPromocaoViewModel> Tipo { get; set; }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;

            Tipo = new Lista<TipoPromocaoViewModel>();
            // Each option wraps the same DTO. The selected option later decides which settings are
            // written back.
            Tipo.Adicionar(new PeriodoViewModel(Dto), new DiaSemanaViewModel(Dto));

            // A promotion with no weekdays starts on the first option, the period type. Otherwise
            // the selection is left as Lista sets it.
            if (!Dto.DiasSemana.Any())
                Tipo.PosicionarNoPrimeiro();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var promocao = dto as PromocaoDto;
            if (promocao == null) return;

            promocao.Ativo = Ativo;
            promocao.Descricao = Descricao;
            // The selected type returns the DTO to use. That result replaces promocao before the
            // base update, so a type may return a different instance.
            promocao = Tipo.ItemSelecionado.ObterDto(promocao);
            base.AtualizarDto(ref promocao);
        }

        public IFormulario CriarFormulario()
        {
            return new PromocaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Promoções";
        }

        public string ToTituloFicha()
        {
            return "Promoção";
        }

        public override void Dispose()
        {
            // Disposes the type options before the base cleanup.
            Tipo.Dispose();
            base.Dispose();
        }
    }
}
