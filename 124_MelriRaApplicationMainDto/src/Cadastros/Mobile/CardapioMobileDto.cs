/*
 * Describes a menu for the mobile side: identity, description, company reference, display order,
 * image string, a characteristic and its items, plus flags for active and PedirMenu display. Every
 * string and the item sequence start empty and reject null through their setters, so a reader can
 * enumerate or compare them without null checks.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class CardapioMobileDto : BaseDto
    {
        private string _id = string.Empty;
        private string _descricao = string.Empty;
        private string _empresaReferencia = string.Empty;
        private IEnumerable<ItemCardapioMobileDto> _itensCardapio = Enumerable.Empty<ItemCardapioMobileDto>();
        private string _imagemBase64 = string.Empty;
        private string _caracteristica = string.Empty;

        public bool Ativo { get; set; }
        public string Id { get => _id; set => _id = value ?? throw new ArgumentNullException(nameof(value)); }
        public string Descricao { get => _descricao; set => _descricao = value ?? throw new ArgumentNullException(nameof(value)); }
        public string EmpresaReferencia { get => _empresaReferencia; set => _empresaReferencia = value ?? throw new ArgumentNullException(nameof(value)); }
        public int Ordem { get; set; }
        /// <summary>
        /// The setter keeps the sequence reference it is given, so a deferred LINQ query assigned
        /// here runs again on every enumeration of ItensCardapio.
        /// </summary>
        public IEnumerable<ItemCardapioMobileDto> ItensCardapio { get => _itensCardapio; set => _itensCardapio = value ?? throw new ArgumentNullException(nameof(value)); }
        public string ImagemBase64 { get => _imagemBase64; set => _imagemBase64 = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool MostrarPedirMenu { get; set; }
        public string Caracteristica { get => _caracteristica; set => _caracteristica = value ?? throw new ArgumentNullException(nameof(value)); }
    }
}
