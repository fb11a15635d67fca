/*
 * Carries a date range and an inventory valuation choice (ValorEscriturarInventario) as plain
 * settable properties with no logic.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados
{

  public class CustoLucroMercadoriaDto
  {

    /// <summary>
    /// Both dates start at DateTime.MinValue rather than being nullable, so an unset range reads as
    /// the minimum date.
    /// </summary>
    public System.DateTime DataInicial { get; set; } = DateTime.MinValue;

    public System.DateTime DataFinal { get; set; } = DateTime.MinValue;


    public ValorEscriturarInventario ValorEscriturar { get; set; }


  }
}
