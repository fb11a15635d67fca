/*
 * Builds an editable person form that projects a single tab, a ConsultaCnpjAbaViewModel whose
 * content is a ConsultaCnpjViewModel created from the same PessoaDto given to the base form.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.ViewModels.Tipos;
using AccessHelper = MelriRa.Infrastructure.Crosscutting.Helper.AccessHelper;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class ConsultaCnpjFormulario : FormularioEditavel<PessoaDto>
    {
        public ConsultaCnpjFormulario(PessoaDto dto) : base(dto)
        {
            // Only this one tab is projected, so the CNPJ lookup view model is the whole content
            // of the form.
            AdicionarProjetarAbas(new ConsultaCnpjAbaViewModel(new ConsultaCnpjViewModel(dto)));
        }
    }
}
