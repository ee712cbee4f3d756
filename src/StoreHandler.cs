/*
 * Connects the shop to the Soomla store. Awake makes itself Instance, hooks the store events and
 * starts Soomla with CfcStoreAssets; isSoomlaInitialized turns true only when Soomla reports that
 * it is ready. Item ids come by position in the goods list: cards by their CartasEspeciales value,
 * and packs after all the cards by their Packs value. BuyItem keeps one pending item with its
 * callbacks. A purchase event for that item, or any store error while something is pending, calls
 * back once and clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Soomla.Store;

// Puente entre la tienda y Soomla: inicia Soomla con CfcStoreAssets, dice que packs se compraron, que cartas trae cada uno y los compra.
// Velritia trae las especiales que el Mazo marca para la tienda ("YYY"); los otros packs, las de su nombre.
public class StoreHandler : MonoBehaviour {

	public static StoreHandler Instance;
	public bool isSoomlaInitialized;

	/// <summary>
	/// Fixed card list for each pack; GetCardsFromPack throws KeyNotFoundException for a Packs
	/// value not listed here.
	/// </summary>
	private static readonly Dictionary<Packs, CartasEspeciales[]> cartasPorPack = new Dictionary<Packs, CartasEspeciales[]> {
		{Packs.VELRITIA, new[] {CartasEspeciales.CARTA_ROJA, CartasEspeciales.CARTA_SUPER_DEFENSA, CartasEspeciales.CANITO, CartasEspeciales.ARQUERO_ADELANTADO_AMATEUR,
			CartasEspeciales.ARQUERO_ADELANTADO_PRO, CartasEspeciales.DT_ESTUDIOSO, CartasEspeciales.AMAGUE, CartasEspeciales.CABEZAZO, CartasEspeciales.JUGADA_PARADA,
			CartasEspeciales.PISADA, CartasEspeciales.FOUL_RAPIDO, CartasEspeciales.SOMBRERITO, CartasEspeciales.FAIR_PLAY}},
		{Packs.ARBITRO_RIGUROSO_I, new[] {CartasEspeciales.CARTA_ROJA, CartasEspeciales.TARJETA_AMARILLA, CartasEspeciales.FOUL}},
		{Packs.ARBITRO_RIGUROSO_II, new[] {CartasEspeciales.OFFISDE, CartasEspeciales.MANO, CartasEspeciales.SIGA_SIGA}},
		{Packs.JOGO_BONITO_I, new[] {CartasEspeciales.SOMBRERITO, CartasEspeciales.CANITO}},
		{Packs.JOGO_BONITO_II, new[] {CartasEspeciales.PISADA, CartasEspeciales.AMAGUE, CartasEspeciales.AUTOPASE}},
		{Packs.JOGO_BONITO_III, new[] {CartasEspeciales.APILADA, CartasEspeciales.LA_DEJA_PASAR}},
		{Packs.JUEGO_TACTICO_I, new[] {CartasEspeciales.DT_ESTUDIOSO, CartasEspeciales.CAMBIO, CartasEspeciales.JUGADA_PARADA}},
		{Packs.JUEGO_TACTICO_II, new[] {CartasEspeciales.PRESION, CartasEspeciales.PRESION_PRO, CartasEspeciales.DEFENSOR_TIEMPISTA}},
		{Packs.ARQUERO_MARAVILLA, new[] {CartasEspeciales.ARQUERO_ADELANTADO_AMATEUR, CartasEspeciales.ARQUERO_ADELANTADO_PRO, CartasEspeciales.ARQUERO_HACE_TIEMPO}},
		{Packs.DEFENSOR_AGERRIDO, new[] {CartasEspeciales.CARTA_SUPER_DEFENSA, CartasEspeciales.LA_SACA_EN_LA_LINEA, CartasEspeciales.FOUL_RAPIDO}},
		{Packs.GOLEADOR_LEGENDARIO, new[] {CartasEspeciales.BOMBAZO, CartasEspeciales.AS_BAJO_EL_ARCO, CartasEspeciales.SIMULA}},
		{Packs.LAS_INVENCIBLES, new[] {CartasEspeciales.CARTA_SUPER_DEFENSA, CartasEspeciales.FAIR_PLAY}},
		{Packs.LAS_AMATEURS, new[] {CartasEspeciales.ARQUERO_ADELANTADO_AMATEUR, CartasEspeciales.PRESION}},
		{Packs.LAS_PROFESIONALES, new[] {CartasEspeciales.ARQUERO_ADELANTADO_PRO, CartasEspeciales.PRESION_PRO}},
		{Packs.ANTI_FOULEROS, new[] {CartasEspeciales.FAIR_PLAY, CartasEspeciales.FOUL_RAPIDO, CartasEspeciales.SIGA_SIGA}},
		{Packs.JUEGO_AEREO, new[] {CartasEspeciales.PASE_ALTO, CartasEspeciales.CABEZAZO, CartasEspeciales.PASE_PROFUNDO}}
	};

	private Action compraExitosa, compraFallida, compraCancelada;
	private string comprando = string.Empty;

	void Awake(){
		Instance = this;
		StoreEvents.OnSoomlaStoreInitialized = () => { isSoomlaInitialized = true; };
		StoreEvents.OnMarketPurchase = OnMarketPurchase;
		StoreEvents.OnUnexpectedStoreError = OnStoreError;
		SoomlaStore.Initialize(new CfcStoreAssets());
	}

	//Los goods de CfcStoreAssets: primero las cartas (en el orden de CartasEspeciales), despues los packs (en el orden de Packs)
	private VirtualGood getGood(int i){
		// Builds a new CfcStoreAssets on each call and indexes its goods, so every id depends on
		// that list keeping cards first, then packs, in enum order.
		return new CfcStoreAssets().GetGoods()[i];
	}

	public string GetIDFromPack(Packs pack){
		// If CartasEspeciales had 30 members, a pack with value 2 would be good 32.
		return getGood(Enum.GetValues(typeof(CartasEspeciales)).Length + (int)pack).ItemId;
	}

	public string GetCartaForma(CartasEspeciales carta){
		return getGood((int)carta).ItemId;
	}

	public CartasEspeciales[] GetCardsFromPack(Packs pack){
		return cartasPorPack[pack];
	}

	public string GetPackPrice(Packs pack){
		// Assumes the pack is sold through the market; any other purchase type makes the cast
		// throw. The price always uses two decimals and invariant culture, so 0.99 prints "0.99"
		// on every device.
		PurchaseWithMarket compra = (PurchaseWithMarket)getGood(Enum.GetValues(typeof(CartasEspeciales)).Length + (int)pack).PurchaseType;
		return compra.MarketItem.Price.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public List<Packs> getPurchasedPacks(){
		List<Packs> comprados = new List<Packs>();
		foreach(Packs p in Enum.GetValues(typeof(Packs))){
			// A balance above zero counts as owned.
			if(StoreInventory.GetItemBalance(GetIDFromPack(p)) > 0){
				comprados.Add(p);
			}
		}
		return comprados;
	}

	public void BuyItem(string itemId, Action exitosa, Action fallida, Action cancelada){
		// Only one purchase is tracked at a time; a new call replaces the earlier item and its
		// callbacks.
		comprando = itemId;
		compraExitosa = exitosa;
		compraFallida = fallida;
		compraCancelada = cancelada;
		StoreInventory.BuyItem(itemId);
	}

	void OnMarketPurchase(PurchasableVirtualItem item){
		// Events for other items are ignored. comprando is cleared before the callback, so a
		// repeated event for the same item does not call it again.
		if(item.ItemId == comprando && compraExitosa != null){
			comprando = string.Empty;
			compraExitosa();
		}
	}

	void OnStoreError(int codigo){
		// Any store error while a purchase is pending counts as that purchase failing, whatever
		// the code.
		if(comprando != string.Empty && compraFallida != null){
			comprando = string.Empty;
			compraFallida();
		}
	}
}
