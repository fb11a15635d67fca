/*
 * Quick-menu counterpart of CardapioMobileDto, with the same identity, description, company
 * reference, order, image string, characteristic, active and PedirMenu fields, but its items are
 * ItemMenuRapidoMobileDto held in ItensMenu. The strings and the item sequence start empty and
 * throw ArgumentNullException on null, so readers need no null checks.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class MenuRapidoMobileDto : BaseDto
    {
        private string _id = string.Empty;
        private string _descricao = string.Empty;
        private string _empresaReferencia = string.Empty;
        private IEnumerable<ItemMenuRapidoMobileDto> _itensMenu = Enumerable.Empty<ItemMenuRapidoMobileDto>();
        private string _imagemBase64 = string.Empty;
        private string _caracteristica = string.Empty;

        public bool Ativo { get; set; }
        public string Id { get => _id; set => _id = value ?? throw new ArgumentNullException(nameof(value)); }
        public string Descricao { get => _descricao; set => _descricao = value ?? throw new ArgumentNullException(nameof(value)); }
        public string EmpresaReferencia { get => _empresaReferencia; set => _empresaReferencia = value ?? throw new ArgumentNullException(nameof(value)); }
        public int Ordem { get; set; }
        /// <summary>
        /// The setter stores the sequence reference as given, so a deferred query assigned here is
        /// evaluated again on each enumeration of ItensMenu.
        /// </summary>
        public IEnumerable<ItemMenuRapidoMobileDto> ItensMenu { get => _itensMenu; set => _itensMenu = value ?? throw new ArgumentNullException(nameof(value)); }
        public string ImagemBase64 { get => _imagemBase64; set => _imagemBase64 = value ?? throw new ArgumentNullException(nameof(value)); }
        public string Caracteristica { get => _caracteristica; set => _caracteristica = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool MostrarPedirMenu { get; set; }
    }
}
