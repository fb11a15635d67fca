/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing; none
 * of the imported namespaces are used by its code.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validators;
using MelriRa.Infrastructure.Crosscutting.Validators.Messagens;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Infraestrutura.ViewModels
{
    public class Replicar
    {
        public Replicar()
        {
            
        }
    }
}
