/*
 * Form model that builds two tabs from one PropriedadeRuralDto: the main tab over a new
 * PropriedadeRuralViewModel, and the third-party tab over a TerceiroViewModel.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class PropriedadeRuralFormulario : FormularioEntity<PropriedadeRuralDto>
    {
        public PropriedadeRuralFormulario(PropriedadeRuralDto dto)
            : base(dto)
        {
            PropriedadeRuralViewModel propriedadeRuralViewModel = new PropriedadeRuralViewModel(Dto);

            // The List constructor copies the Terceiros sequence into a separate list and throws
            // if that sequence is null.
            TerceiroViewModel terceiroViewModel = new TerceiroViewModel(new List<TerceiroDto>(Dto.Terceiros));

            this.AdicionarProjetarAbas(new PropriedadeRuralAbaViewModel(propriedadeRuralViewModel), new TerceiroAbaViewModel(terceiroViewModel));
        }
    }
}
