/*
 * Carries a stock count from the mobile side: company and user ids, an inclusion date kept as text
 * with no parsing here, and the counted items. Each member starts empty and its setter rejects
 * null with ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    [DataContract]
    public class ConferenciaEstoqueMobileDto
    {
        string _idEmpresa = string.Empty;
        string _idUsuario = string.Empty;
        string _dataInclusao = string.Empty;
        IEnumerable<ItemConferenciaEstoqueMobileDto> _itens = Enumerable.Empty<ItemConferenciaEstoqueMobileDto>();

        public string IdEmpresa { get => _idEmpresa; set => _idEmpresa = value ?? throw new ArgumentNullException(nameof(value)); }
        public string IdUsuario { get => _idUsuario; set => _idUsuario = value ?? throw new ArgumentNullException(nameof(value)); }
        public string DataInclusao { get => _dataInclusao; set => _dataInclusao = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Keeps the given reference, so a lazy query assigned here is evaluated again each time
        /// Itens is enumerated.
        /// </summary>
        public IEnumerable<ItemConferenciaEstoqueMobileDto> Itens { get => _itens; set => _itens = value ?? throw new ArgumentNullException(nameof(value)); }
    }
}
