/*
 * Returns the menus that belong to the given emitter id.
 */
using CardapioService.Models;
using System.Collections.Generic;

namespace CardapioService.Repositories
{
    public interface ICardapioRepository
    {
        List<CardapioModel> Obter(string idEmitente);
    }
}
