/*
 * Main view model of a PIS/COFINS taxation. It edits the active flag, the description and the
 * observation of interest to the tax authority. ProjectedAsViewModel loads these three values from
 * the DTO and AtualizarDto writes them back. The four CST parts are edited by the tabs that
 * CriarFormulario builds through TributacaoPISCOFINSFormulario, and the class also supplies the
 * list and form titles.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class TributacaoPISCOFINSViewModel : ViewModelAtivoBase<TributacaoPisCofinsDto>, IViewModelPrincipal
    {
        public TributacaoPISCOFINSViewModel()
        {

        }

        public TributacaoPISCOFINSViewModel(TributacaoPisCofinsDto dto)
            :base(dto)
        {
            // Set from DadosSistema.PodeExecutarFuncao for the Gerencial, Administrador and
            // AdministradorIndustria types. The parameterless constructor never sets it.
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(Gerencial),
                typeof(Administrador), typeof(AdministradorIndustria));
        }

        public bool PodePesquisarObservacao
        {
            get { return GetProperty(() => PodePesquisarObservacao); }
            set { SetProperty(() => PodePesquisarObservacao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>>
            ObservacaoInteresseFiscoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>>(
                    "ObservacaoDadoAdicionalListaView",
                    observacao =>
                    {
                        // Appends the chosen observations' contents, joined by spaces, after any
                        // existing text, which is first trimmed at the end and followed by one
                        // space. Example: existing "Nota  " with chosen "A" and "B" gives "Nota A
                        // B". With no existing text the result is just "A B".
                        if (!string.IsNullOrEmpty(ObservacaoInteresseFisco))
                            ObservacaoInteresseFisco = ObservacaoInteresseFisco.TrimEnd() + " ";
                        ObservacaoInteresseFisco += string.Join(" ", observacao.Select(x => x.Conteudo));
                    }, true);
            }
        }

        public string ObservacaoInteresseFisco
        {
            get { return GetProperty(() => ObservacaoInteresseFisco); }
            // The callback given to SetProperty also copies the value into
            // Dto.ObservacaoInteresseFisco.
            set { SetProperty(() => ObservacaoInteresseFisco, value, () => Dto.ObservacaoInteresseFisco = ObservacaoInteresseFisco); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left unchanged.
            var dtoConvertido = dto as TributacaoPisCofinsDto;
            if (dtoConvertido == null)
                return;
            dtoConvertido.Ativo = Ativo;
            dtoConvertido.Descricao = Descricao;
            dtoConvertido.ObservacaoInteresseFisco = ObservacaoInteresseFisco;
            base.AtualizarDto(ref dtoConvertido);
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            ObservacaoInteresseFisco = Dto.ObservacaoInteresseFisco;
        }

        public string ToTituloLista()
        {
            return "Tributações PIS/COFINS";
        }

        public string ToTituloFicha()
        {
            return "Tributação PIS/COFINS";
        }

        public IFormulario CriarFormulario()
        {
            return new TributacaoPISCOFINSFormulario(Dto);
        }
    }
}
