/*
 * Base for every communication option, inheriting from ViewModelValidationBase. Each option
 * supplies a description and the Type of the Xml class used to store its settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public abstract class TipoComunicacao : ViewModelValidationBase
    {
        public abstract string Descricao { get; }
        public abstract Type TipoXml { get; }
    }
}
